using System;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A test ordered for a patient, with the patient, its task's status and its specimen.
	/// </summary>
	public class OrderedTest : PatientOrder
	{
		private Specimen _specimen;

		/// <summary>
		/// The ordered test of its order, read from the database.
		/// </summary>
		public OrderedTest(Guid orderedTestGuid, Guid patientOrderGuid)
			: this(DAL.OrderedTest.GetOrderedTest(orderedTestGuid, patientOrderGuid))
		{
		}

		/// <summary>
		/// The ordered test of a row with its columns and its patient's (as the pending-task
		/// list gives them).
		/// </summary>
		public OrderedTest(DataRow orderedTestRow)
		{
			OrderedTestGuid = (Guid)orderedTestRow["OrderedTestGuid"];
			PatientOrderGuid = (Guid)orderedTestRow["PatientOrderGuid"];
			PatientGuid = (Guid)orderedTestRow["PatientGuid"];
			Patient = new Patient(orderedTestRow);
			OrderableTest = Division.Value(orderedTestRow, "OrderableTest").ToString().Trim();
			OrderableTestId = StDbNullConvert.ToInt32(Division.Value(orderedTestRow, "OrderableTestId"));
			CPRSOrderNumber = Division.Value(orderedTestRow, "CprsOrderNumber").ToString().Trim();
			string status = Division.Value(orderedTestRow, "TaskStatusCode").ToString();
			TaskStatusCode = status.Length > 0 ? status[0] : ' ';
			RowVersion = Division.Value(orderedTestRow, "RowVersion").ToRowversion();
			PatientSpecimenGuid = Division.Value(orderedTestRow, "PatientSpecimenGuid").ToGuid();
		}

		public Guid OrderedTestGuid { get; private set; }

		public Guid PatientGuid { get; private set; }

		public string OrderableTest { get; private set; }

		public int OrderableTestId { get; private set; }

		public string CPRSOrderNumber { get; private set; }

		/// <summary>The task's status character (Common.TaskStatus).</summary>
		public char TaskStatusCode { get; private set; }

		public byte[] RowVersion { get; set; }

		public Guid PatientSpecimenGuid { get; private set; }

		/// <summary>The test's specimen, read when first asked for.</summary>
		public Specimen Specimen
		{
			get
			{
				if (_specimen == null)
					_specimen = new Specimen(PatientSpecimenGuid);
				return _specimen;
			}
		}

		public static DataTable GetTestResultsForTask(Guid orderedTestGuid)
		{
			return DAL.OrderedTest.GetTestResultsForTask(orderedTestGuid);
		}

		public static DataTable GetEmergencyIssuedUnitsForOrderedTest(Guid orderedTestGuid)
		{
			return DAL.OrderedTest.GetEmergencyIssuedUnitsForOrderedTest(orderedTestGuid);
		}

		public DataTable GetHistoricalTestResultsForOrderedTest()
		{
			return DAL.OrderedTest.GetHistoricalTestResultsForOrderedTest(OrderedTestGuid);
		}

		public ReagentType GetReagentTypeForOrderableTest()
		{
			DataRow row = DAL.OrderedTest.GetReagentTypeForOrderableTest(OrderableTestId);
			return new ReagentType { ReagentTypeId = (int)row["ReagentTypeId"], ReagentTypeName = row["ReagentTypeName"].ToString().Trim() };
		}

		/// <summary>
		/// For a repeat ABO/Rh test: whether the interpretation differs from the specimen's
		/// original one, which it gives with the original's results. No original is no discrepancy.
		/// </summary>
		public bool CheckForRepeatAboRhDiscrepancy(string abo, string rh, ref string previousAbo, ref string previousRh, ref DataTable previousResults)
		{
			DataTable original = DAL.OrderedTest.GetOriginalAboRhForRepeatTest(OrderedTestGuid);
			if (original.Rows.Count == 0)
				return false;
			previousResults = original;
			previousAbo = original.Rows[0]["AboInterp"].ToString().Trim();
			previousRh = original.Rows[0]["RhInterp"].ToString().Trim();
			return previousAbo != abo.Trim() || previousRh != rh.Trim();
		}

		/// <summary>
		/// Inactivates the test's results and saves the exception report with them.
		/// </summary>
		public void InactivateTestResults(ExceptionReport exceptionReport, UpdateFunction lastUpdateFunction)
		{
			RowVersion = DAL.OrderedTest.InactivateTestResults(OrderedTestGuid, RowVersion, null, exceptionReport.ExceptionData, lastUpdateFunction);
		}

		/// <summary>
		/// Inactivates the test's results of one orderable test (as a combined order holds several).
		/// </summary>
		public void InactivateTestResultsForOrderableTest(ExceptionReport exceptionReport, int orderableTestId, UpdateFunction lastUpdateFunction)
		{
			RowVersion = DAL.OrderedTest.InactivateTestResults(OrderedTestGuid, RowVersion, orderableTestId, exceptionReport.ExceptionData, lastUpdateFunction);
		}
	}
}
