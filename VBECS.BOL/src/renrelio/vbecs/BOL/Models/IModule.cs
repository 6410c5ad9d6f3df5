using System.Data;

namespace renrelio.vbecs.BOL.Models
{
	/// <summary>
	/// A model that loads itself from a row.
	/// </summary>
	public interface IModule
	{
		void LoadFromDataRow(DataRow dtRow);
	}
}
