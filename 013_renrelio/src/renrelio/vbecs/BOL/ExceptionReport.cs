using System;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// An exception report: an override the user accepted with his comment, with the details of
	/// the one kind its Generate method records (ExceptionData, a row of the table named for that
	/// kind). It is saved with the data it is about, through the procedure
	/// "dbo.spInsert" + the table's name.
	/// </summary>
	public class ExceptionReport
	{
		public ExceptionReport(ExceptionType exceptionType, string exceptionComment, string exceptionUser)
		{
			ExceptionType = exceptionType;
			ExceptionComment = exceptionComment;
			ExceptionUser = exceptionUser;
		}

		public ExceptionType ExceptionType { get; private set; }

		public string ExceptionComment { get; private set; }

		public string ExceptionUser { get; private set; }

		/// <summary>The recorded details; null until a Generate method has run.</summary>
		public DataRow ExceptionData { get; private set; }

		public void GenerateExceptionPatientTest(OrderedTest orderedTest, string testResult, string systemInterpretation, DateTime testDate, string testingTech)
		{
			Generate("ExceptionPatientTest", "PatientGuid", orderedTest.PatientGuid, "OrderedTestGuid", orderedTest.OrderedTestGuid,
				"TestResult", testResult, "SystemInterpretation", systemInterpretation, "TestDate", testDate, "TestingTechId", testingTech);
		}

		public void GenerateExceptionPatientTestInactivated(PatientOrder order, string testingTech)
		{
			OrderedTest orderedTest = (OrderedTest)order;
			Generate("ExceptionPatientTestInactivated", "PatientGuid", orderedTest.PatientGuid, "OrderedTestGuid", orderedTest.OrderedTestGuid,
				"OrderableTest", orderedTest.OrderableTest, "TestingTechId", testingTech);
		}

		public void GenerateExceptionQC(Guid reagentGuid, Guid rackGuid, Guid bloodUnitGuid, Guid patientGuid, string testResult, string expectedResult, string reactivityPhase, string testingTech)
		{
			Generate("ExceptionQC", "ReagentGuid", reagentGuid, "RackGuid", rackGuid, "BloodUnitGuid", bloodUnitGuid, "PatientGuid", patientGuid,
				"TestResult", testResult, "ExpectedResult", expectedResult, "ReactivityPhase", reactivityPhase, "TestingTechId", testingTech);
		}

		public void GenerateExceptionPatientAntigenDiscrepancy(OrderedTest orderedTest, string antigen, string reagentName, string lotNumber, string manufacturer, DateTime lotExpirationDate, string previousResult, string currentResult, string testingTech)
		{
			Generate("ExceptionPatientAntigenDiscrepancy", "PatientGuid", orderedTest.PatientGuid, "OrderedTestGuid", orderedTest.OrderedTestGuid,
				"Antigen", antigen, "ReagentName", reagentName, "LotNumber", lotNumber, "Manufacturer", manufacturer, "LotExpirationDate", lotExpirationDate,
				"PreviousResult", previousResult, "CurrentResult", currentResult, "TestingTechId", testingTech);
		}

		public void GenerateExceptionPatientABORh(Patient patient, string specimenUid, string systemAbo, string systemRh, string techAbo, string techRh, string testingTech, DateTime testDate)
		{
			Generate("ExceptionPatientAboRh", "PatientGuid", patient.PatientGuid, "SpecimenUid", specimenUid, "SystemAbo", systemAbo, "SystemRh", systemRh,
				"TechAbo", techAbo, "TechRh", techRh, "TestingTechId", testingTech, "TestDate", testDate);
		}

		public void GenerateExceptionPatientAboRhDiscrepancy(Patient patient, string previousSpecimenUid, string previousAbo, string previousRh,
			string previousTestingTech, string previousEntryTech, string previousDivisionCode, DateTime previousTestDate,
			string currentSpecimenUid, string currentAbo, string currentRh, string currentTestingTech, string currentEntryTech, string currentDivisionCode, DateTime currentTestDate)
		{
			Generate("ExceptionPatientAboRhDiscrepancy", "PatientGuid", patient.PatientGuid,
				"PreviousSpecimenUid", previousSpecimenUid, "PreviousAbo", previousAbo, "PreviousRh", previousRh, "PreviousTestingTechId", previousTestingTech,
				"PreviousEntryTechId", previousEntryTech, "PreviousDivisionCode", previousDivisionCode, "PreviousTestDate", previousTestDate,
				"CurrentSpecimenUid", currentSpecimenUid, "CurrentAbo", currentAbo, "CurrentRh", currentRh, "CurrentTestingTechId", currentTestingTech,
				"CurrentEntryTechId", currentEntryTech, "CurrentDivisionCode", currentDivisionCode, "CurrentTestDate", currentTestDate);
		}

		public void GenerateExceptionEmergencyIssueUnitTest(Guid bloodUnitGuid, Guid patientGuid, string testName, string testResult, string testingTech)
		{
			Generate("ExceptionEmergencyIssueUnitTest", "BloodUnitGuid", bloodUnitGuid, "PatientGuid", patientGuid, "TestName", testName,
				"TestResult", testResult, "TestingTechId", testingTech);
		}

		/// <summary>
		/// An exception of a unit's modification: the new unit, the modification, the date at
		/// issue (none for DateTime.MinValue) and the supply lot at issue, where there is one.
		/// </summary>
		public void GenerateExceptionUnitModification(BloodUnit bloodUnit, ModificationSettings modificationSettings, DateTime exceptionDate, Supply supply)
		{
			Generate("ExceptionUnitModification", "BloodUnitGuid", bloodUnit.BloodUnitGuid, "EyeReadableUnitId", bloodUnit.EyeReadableUnitId,
				"ProductModificationCode", modificationSettings.Modification.ProductModificationCode, "ModificationDate", modificationSettings.ModificationDateTime,
				"ModificationTechId", modificationSettings.ModificationTechId, "UnitExpirationDate", exceptionDate == DateTime.MinValue ? null : (object)exceptionDate,
				"SupplyGuid", supply == null ? null : (object)supply.SupplyGuid, "LotNumber", supply == null ? null : supply.LotNumber,
				"LotExpirationDate", supply == null ? null : (object)supply.LotExpirationDate);
		}

		private void Generate(string tableName, params object[] namesAndValues)
		{
			DataTable table = new DataTable(tableName);
			table.Columns.Add("ExceptionGuid", typeof(Guid));
			table.Columns.Add("ExceptionTypeId", typeof(int));
			table.Columns.Add("ExceptionComment", typeof(string));
			table.Columns.Add("ExceptionUser", typeof(string));
			table.Columns.Add("DivisionCode", typeof(string));
			for (int i = 0; i < namesAndValues.Length; i += 2)
				table.Columns.Add((string)namesAndValues[i], namesAndValues[i + 1] == null ? typeof(string) : namesAndValues[i + 1].GetType());
			DataRow row = table.NewRow();
			row["ExceptionGuid"] = Guid.NewGuid();
			row["ExceptionTypeId"] = (int)ExceptionType;
			row["ExceptionComment"] = ExceptionComment;
			row["ExceptionUser"] = ExceptionUser;
			row["DivisionCode"] = LogonUser.LogonUserDivisionCode;
			for (int i = 0; i < namesAndValues.Length; i += 2)
				row[(string)namesAndValues[i]] = namesAndValues[i + 1] ?? DBNull.Value;
			table.Rows.Add(row);
			ExceptionData = row;
		}
	}
}
