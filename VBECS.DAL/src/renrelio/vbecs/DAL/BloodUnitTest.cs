using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The tests made on blood units.
	/// </summary>
	public class BloodUnitTest
	{
		/// <summary>
		/// The unit's current test results (GetBloodUnitTestResultsDao's columns).
		/// </summary>
		public static DataTable GetBloodUnitTestResults(Guid bloodUnitGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetBloodUnitTestResults", StoredProcedure.MakeParameter("@bloodunitguid", bloodUnitGuid));
		}

		public static DataTable GetEmptyBloodUnitTestTableSchema(bool isUpdate)
		{
			return ModificationService.EmptyTable("BloodUnitTest", isUpdate, "BloodUnitTestGuid", typeof(Guid), "BloodUnitGuid", typeof(Guid), "BloodTestTypeId", typeof(int),
				"TestDate", typeof(DateTime), "RecordStatusCode", typeof(string), "TestResultId", typeof(string), "DivisionCode", typeof(string), "EntryMethodCode", typeof(string));
		}
	}
}
