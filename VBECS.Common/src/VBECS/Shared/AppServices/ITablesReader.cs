using System.Data;

namespace VBECS.Shared.AppServices
{
	/// <summary>
	/// Reads lookup tables and rows through stored procedures.
	/// </summary>
	public interface ITablesReader
	{
		/// <summary>
		/// The table the procedure returns, under the given name.
		/// </summary>
		DataTable GetTable(string tableName, string procName);

		/// <summary>
		/// The row the procedure returns for the product code.
		/// </summary>
		DataRow GetRow(string tableName, string procName, string productCode);
	}
}
