using System.Data;
using renrelio.vbecs.DAL.VAL;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The divisions as VistA defines them.
	/// </summary>
	public class DivisionDefinition
	{
		/// <summary>
		/// VistA's divisions (DivisionCode, DivisionName).
		/// </summary>
		public static DataTable GetDivisionDefTableFromVistA()
		{
			return Divisions.GetDivisionList();
		}
	}
}
