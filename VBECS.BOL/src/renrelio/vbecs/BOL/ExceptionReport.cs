/*
 * Builds the single data row an exception report carries, which holds the report's details. Each
 * public Generate method passes alternating column names and values to one of two private helpers.
 * Each helper puts common header pairs first: a new GUID, the type as an int, the comment, the
 * user and the logon division; GenerateForProcedure also adds a date. The three-argument Generate
 * then turns all the pairs into a new one-row table and stores that row in ExceptionData. Each
 * call replaces the row of any earlier call.
 */
using System;
using System.Data;
using System.Linq;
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
		/// <summary>
		/// The three values stored here go into the header columns of every row the Generate
		/// methods build.
		/// </summary>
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
			// Reading orderedTest.Specimen loads the specimen from the database the first time it
			// is read.
			GenerateForProcedure("ExceptionPatientTest", "SpecimenUid", orderedTest.Specimen.SpecimenUid, "PatientId", orderedTest.Patient.DisplayPatientID,
				"TestName", orderedTest.OrderableTest, "PatientName", orderedTest.Patient.DisplayName, "TestDate", testDate, "TestingTechName", testingTech,
				"TestInterp", systemInterpretation, "ReactivityPhase", testResult, "PatientGuid", orderedTest.PatientGuid);
		}

		public void GenerateExceptionPatientTestInactivated(PatientOrder order, string testingTech)
		{
			// The cast throws InvalidCastException for a PatientOrder that is not an OrderedTest.
			OrderedTest orderedTest = (OrderedTest)order;
			// TestingTechName is the tech the caller passes, while CurrentTechName is always the
			// logged-on user who inactivates; InactivationDate is the local clock's time.
			GenerateForProcedure("ExceptionPatientTestInactivated", "SpecimenUid", orderedTest.Specimen.SpecimenUid, "PatientId", orderedTest.Patient.DisplayPatientID,
				"TestName", orderedTest.OrderableTest, "PatientName", orderedTest.Patient.DisplayName, "TestingTechName", testingTech,
				"InactivationDate", DateTime.Now, "CurrentTechName", LogonUser.LogonUserName, "PatientGuid", orderedTest.PatientGuid);
		}

		/// <summary>
		/// A QC exception of the reagent lot and rack (read where their GUIDs are given), and of
		/// the unit and patient where they are given.
		/// </summary>
		public void GenerateExceptionQC(Guid reagentGuid, Guid rackGuid, Guid bloodUnitGuid, Guid patientGuid, string testResult, string expectedResult, string reactivityPhase, string testingTech)
		{
			// With an empty reagent GUID no reagent is read, and a detached row of a table without
			// columns is used for the reagent columns below.
			DataRow reagent = reagentGuid == Guid.Empty ? new DataTable().NewRow() : DAL.Reagent.GetReagent(reagentGuid);
			// Empty GUIDs become null, so those columns are stored as DBNull in string-typed
			// columns; the (object) casts let a Guid and null share one conditional.
			GenerateForProcedure("ExceptionQC", "PreviousResult", expectedResult, "CurrentResult", testResult,
				"RackName", rackGuid == Guid.Empty ? null : new Rack(rackGuid).RackName, "ReactivityPhase", reactivityPhase,
				"ReagentManufacturerName", Division.Value(reagent, "ReagentManufacturerName"), "ReagentName", Division.Value(reagent, "ReagentName"),
				"ReagentTypeName", Division.Value(reagent, "ReagentTypeName"), "TestingTechName", testingTech, "LotNumber", Division.Value(reagent, "LotNumber"),
				"LotExpirationDate", Division.Value(reagent, "LotExpirationDate"), "BloodUnitGuid", bloodUnitGuid == Guid.Empty ? null : (object)bloodUnitGuid,
				"PatientGuid", patientGuid == Guid.Empty ? null : (object)patientGuid);
		}

		public void GenerateExceptionPatientAntigenDiscrepancy(OrderedTest orderedTest, string antigen, string reagentName, string lotNumber, string manufacturer, DateTime lotExpirationDate, string previousResult, string currentResult, string testingTech)
		{
			// This uses the plain Generate header, so the row has ExceptionGuid and no
			// ExceptionDate, and its tech column is named TestingTechId.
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
		/// An exception of a unit's modification: the new unit (with the expiration at issue,
		/// where one is given, as its expiration), the modification and the supply lot at issue,
		/// where there is one.
		/// </summary>
		public void GenerateExceptionUnitModification(BloodUnit bloodUnit, ModificationSettings modificationSettings, DateTime exceptionDate, Supply supply)
		{
			// A DateTime.MinValue exceptionDate means none was given, so the unit's own expiration
			// is used; with no supply, all four supply columns are null.
			GenerateForProcedure("ExceptionUnitModification", "UnitAboRh", bloodUnit.BloodUnitMedia.AboRh.AboRHText, "UnitId", bloodUnit.EyeReadableUnitId,
				"UnitExpirationDate", exceptionDate == DateTime.MinValue ? bloodUnit.BloodUnitMedia.UnitExpirationDate : exceptionDate,
				"UnitProductCode", bloodUnit.ProductCode, "UnitProductType", bloodUnit.ProductType.ProductTypeText,
				"ModificationDate", modificationSettings.ModificationDateTime, "ModifyingTech", modificationSettings.ModificationTechId,
				"ModificationType", modificationSettings.Modification.ProductModificationText, "UnitGuid", bloodUnit.BloodUnitGuid,
				"SupplyName", supply == null ? null : supply.SupplyName, "SupplyLotNumber", supply == null ? null : supply.LotNumber,
				"SupplyType", supply == null ? null : supply.SupplyTypeText, "SupplyExpirationDate", supply == null ? null : (object)supply.LotExpirationDate);
		}

		/// <summary>
		/// The header's GUID column is always named ExceptionGuid here, whatever the table.
		/// </summary>
		private void Generate(string tableName, params object[] namesAndValues)
		{
			Generate(tableName, new object[] { "ExceptionGuid", Guid.NewGuid(), "ExceptionTypeId", (int)ExceptionType, "ExceptionComment", ExceptionComment,
				"ExceptionUser", ExceptionUser, "DivisionCode", LogonUser.LogonUserDivisionCode }, namesAndValues);
		}

		/// <summary>
		/// The row of a kind VbecsStoredProcs declares: the parameters of its procedure
		/// ("dbo.spInsert" + the kind), its own GUID named for the kind and the date it was made.
		/// </summary>
		private void GenerateForProcedure(string tableName, params object[] namesAndValues)
		{
			// The GUID column is named for the table; for example "ExceptionQC" gives
			// "ExceptionQCGuid". ExceptionDate is the local clock's time.
			Generate(tableName, new object[] { tableName + "Guid", Guid.NewGuid(), "ExceptionTypeId", (int)ExceptionType, "ExceptionDate", DateTime.Now,
				"ExceptionComment", ExceptionComment, "ExceptionUser", ExceptionUser, "DivisionCode", LogonUser.LogonUserDivisionCode }, namesAndValues);
		}

		private void Generate(string tableName, object[] exceptionNamesAndValues, object[] namesAndValues)
		{
			// Header pairs come first, then the caller's, so header columns lead the row. The pair
			// list must have an even length or all[i + 1] runs past the end, every name must be a
			// string, and a repeated name makes Columns.Add throw.
			object[] all = exceptionNamesAndValues.Concat(namesAndValues).ToArray();
			DataTable table = new DataTable(tableName);
			// Each column takes the runtime type of its value: for example Guid.NewGuid() gives a
			// Guid column, (int)ExceptionType an Int32 column and DateTime.Now a DateTime column.
			// A null or DBNull value gives a string column.
			for (int i = 0; i < all.Length; i += 2)
				table.Columns.Add((string)all[i], all[i + 1] == null || all[i + 1] == DBNull.Value ? typeof(string) : all[i + 1].GetType());
			DataRow row = table.NewRow();
			for (int i = 0; i < all.Length; i += 2)
				row[(string)all[i]] = all[i + 1] ?? DBNull.Value;
			// Adding the row attaches it to its named table, so row.Table carries the name, and
			// the row's state becomes Added.
			table.Rows.Add(row);
			// A new table is built on every call, so any earlier ExceptionData row is replaced,
			// not updated.
			ExceptionData = row;
		}
	}
}
