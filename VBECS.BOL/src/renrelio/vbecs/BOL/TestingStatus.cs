#region

using System.Collections;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;

#endregion

namespace renrelio.vbecs.BOL
{
	public class TestingStatus
	{
		#region Methods
		public static string GetTestingStatusTextFromID(int testingStatusID)
		{
			// Ids below 1 return an empty string without a database call.
			if (testingStatusID < 1) return string.Empty;

			return DAL.TestingStatus.GetTestingStatusTextFromID(testingStatusID);
		}
		public static DataTable GetTestingStatusLookupDataTable()
		{
			return DAL.TestingStatus.GetTestingStatusLookupList();
		}
		/// <summary>
		/// This is used to get the TestingStatus id based on the
		/// status text selected in the
		/// DiagnosticTestingFinalResults form
		/// </summary>
		/// <returns>ArrayList </returns>
		public static ArrayList GetTestingStatusLookupList()
		{
			DataTable dt;
			ArrayList a = new ArrayList();
			dt = DAL.TestingStatus.GetTestingStatusLookupList();
			foreach (DataRow dr in dt.Rows)
			{
				// Each entry has the form "id,text", so callers have to split at the first comma
				// to get the id back.
				a.Add(dr["TestingStatusId"] + "," + dr["TestingStatusText"]);
			}
			return a;
		}
		#endregion
	}
}
