using System;
using System.Collections;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Tests ordered for patients.
	/// </summary>
	public class OrderedTest
	{
		/// <summary>
		/// The ordered test of its order, with its patient's columns.
		/// </summary>
		public static DataRow GetOrderedTest(Guid orderedTestGuid, Guid patientOrderGuid)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetOrderedTest",
				StoredProcedure.MakeParameter("@orderedtestguid", orderedTestGuid),
				StoredProcedure.MakeParameter("@patientorderguid", patientOrderGuid));
		}

		/// <summary>
		/// The active test results of the ordered test's task (BloodTestName, TestResultId, ReactivityPhaseCode, ...).
		/// </summary>
		public static DataTable GetTestResultsForTask(Guid orderedTestGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetTestResultsForTask", StoredProcedure.MakeParameter("@orderedtestguid", orderedTestGuid));
		}

		/// <summary>
		/// The units issued in an emergency for the ordered test's patient (BloodUnitGuid, ...).
		/// </summary>
		public static DataTable GetEmergencyIssuedUnitsForOrderedTest(Guid orderedTestGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetEmergencyIssuedUnitsForOrderedTest", StoredProcedure.MakeParameter("@orderedtestguid", orderedTestGuid));
		}

		/// <summary>
		/// The patient's earlier results of the ordered test's orderable test (TestResultId, ...).
		/// </summary>
		public static DataTable GetHistoricalTestResultsForOrderedTest(Guid orderedTestGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetHistoricalTestResultsForOrderedTest", StoredProcedure.MakeParameter("@orderedtestguid", orderedTestGuid));
		}

		/// <summary>
		/// The original ABO/Rh interpretation of a repeat ABO/Rh test's specimen (AboInterp, RhInterp,
		/// SpecimenUid, TestTechId, EntryTechId, DivisionCode, TestDate).
		/// </summary>
		public static DataTable GetOriginalAboRhForRepeatTest(Guid orderedTestGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetOriginalAboRhForRepeatTest", StoredProcedure.MakeParameter("@orderedtestguid", orderedTestGuid));
		}

		/// <summary>
		/// The reagent type an orderable test is typed with (ReagentTypeId, ReagentTypeName).
		/// </summary>
		public static DataRow GetReagentTypeForOrderableTest(int orderableTestId)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetReagentTypeForOrderableTest", StoredProcedure.MakeParameter("@orderabletestid", orderableTestId));
		}

		/// <summary>
		/// Inactivates the ordered test's results (of one orderable test, or all when it is null)
		/// and saves the exception report's row in one transaction; gives the test's new row version.
		/// </summary>
		public static byte[] InactivateTestResults(Guid orderedTestGuid, byte[] rowVersion, object orderableTestId, DataRow exception, UpdateFunction lastUpdateFunction)
		{
			DataTable test = new DataTable();
			test.Columns.Add("OrderedTestGuid", typeof(Guid));
			test.Columns.Add("RowVersion", typeof(byte[]));
			test.Columns.Add("OrderableTestId", typeof(int));
			test.Rows.Add(orderedTestGuid, rowVersion, orderableTestId ?? DBNull.Value);
			ArrayList procs = new ArrayList { "dbo.spInactivateTestResults" };
			ArrayList tables = new ArrayList { Utility.AppendLastUpdateInformation(test, lastUpdateFunction) };
			if (exception != null)
			{
				procs.Add("dbo.spInsert" + exception.Table.TableName);
				tables.Add(exception.Table);
			}
			new StoredProcedure().TransactionalGetValue(procs, tables);
			return (byte[])GetOrderedTestRowVersion(orderedTestGuid)["RowVersion"];
		}

		private static DataRow GetOrderedTestRowVersion(Guid orderedTestGuid)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetOrderedTestRowVersion", StoredProcedure.MakeParameter("@orderedtestguid", orderedTestGuid));
		}
	}
}
