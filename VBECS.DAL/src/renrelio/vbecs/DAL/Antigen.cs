using System.Data;
using System.Data.SqlClient;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Get Antigen Information.
	/// </summary>
	public class Antigen
	{
		/// <summary>
		/// Get a table containing the antigens lookup list.
		/// </summary>
		/// <returns>DataTable</returns>
		public static DataTable GetAntigenLookupList()
		{
			// Takes no division, so every caller gets the same list.
			return StoredProcedure.GetDataTable("dbo.spGetAntigens");
		}
	}
}
