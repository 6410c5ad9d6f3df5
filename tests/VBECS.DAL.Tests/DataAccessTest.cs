/*
 * Checks data-access utilities without a database: record status letters mapped to the enum,
 * last-update function ids stamped on rows, and argument checks that run before any connection. A
 * lock request is expected to reach the database and fail with the connection error.
 */
using System;
using System.Data;
using NUnit.Framework;
using renrelio.vbecs.Common;
using renrelio.vbecs.ExceptionManagement;

namespace renrelio.vbecs.DAL.Tests
{
	[TestFixture]
	public class DataAccessTest
	{
		[Test]
		public void RecordStatusIsReadFromItsStoredCharacter()
		{
			Assert.AreEqual(RecordStatusCode.Inactive, Utility.GetRecordStatusCodeFromString("X"));
			Assert.AreEqual(RecordStatusCode.Active, Utility.GetRecordStatusCodeFromString("A"));
			// An unknown letter such as Q is refused with this message.
			ArgumentException xcp = Assert.Throws<ArgumentException>(delegate { Utility.GetRecordStatusCodeFromString("Q"); });
			Assert.AreEqual("The record status code is not valid.", xcp.Message);
		}

		[Test]
		public void SavedRowsCarryTheNumberOfTheFunctionThatWritesThem()
		{
			DataTable table = new DataTable("IssuedUnit");
			table.Columns.Add("OrderedUnitGuid", typeof(Guid));
			table.Rows.Add(Guid.NewGuid());
			table.Rows.Add(Guid.NewGuid());

			// The table starts without a LastUpdateFunctionId column; the call adds it and fills
			// every row with the function's number.
			Utility.AppendLastUpdateInformation(table, UpdateFunction.MarkUnsatisfactory);

			foreach (DataRow row in table.Rows)
			{
				Assert.AreEqual((int)UpdateFunction.MarkUnsatisfactory, row["LastUpdateFunctionId"]);
			}
		}

		[Test]
		public void LockRequestSendsTheLockFunctionAndReachesTheDatabase()
		{
			// The lock is requested while a division code is set for the logged-on user.
			LogonUser.LogonUserDivisionCode = "589";
			Assert.AreEqual(1, (int)LockFunctions.DivisionUserCenter);
			Assert.Throws<SqlConnectionException>(delegate
			{
				LockManager.LockRecord(Guid.NewGuid(), 12, LockFunctions.DivisionUserCenter, false, 12, 5);
			});
		}

		[Test]
		public void ReportArgumentsAreCheckedBeforeTheDatabase()
		{
			ArgumentException xcp = Assert.Throws<ArgumentException>(delegate
			{
				// An empty division code is rejected before any query, so no connection error
				// appears.
				ExceptionReport.GetExceptionReportCautionTagBTRF(string.Empty, DateTime.Today, DateTime.Today);
			});
			Assert.AreEqual("The division code is not valid.", xcp.Message);
		}
	}
}
