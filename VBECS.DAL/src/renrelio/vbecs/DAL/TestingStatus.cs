using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The testing statuses of blood units.
	/// </summary>
	public class TestingStatus
	{
		/// <summary>
		/// The statuses (TestingStatusId, TestingStatusText).
		/// </summary>
		public static DataTable GetTestingStatusLookupList()
		{
			return StoredProcedure.GetDataTable("dbo.spGetTestingStatusLookupList");
		}

		public static string GetTestingStatusTextFromID(int testingStatusId)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetTestingStatus", StoredProcedure.MakeParameter("@testingstatusid", testingStatusId))["TestingStatusText"].ToString();
		}
	}
}
