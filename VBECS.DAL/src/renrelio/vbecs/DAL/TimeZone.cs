using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The time zones a division can be in.
	/// </summary>
	public class TimeZone
	{
		public static DataTable GetAll()
		{
			return StoredProcedure.GetDataTable("dbo.spGetTimeZones");
		}

		/// <summary>
		/// The time zone of the one-character id.
		/// </summary>
		public static DataRow GetByID(char timeZoneId)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetTimeZone", StoredProcedure.MakeParameter("@timezoneid", timeZoneId.ToString()));
		}
	}
}
