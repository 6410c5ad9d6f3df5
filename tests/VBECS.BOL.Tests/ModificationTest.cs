/*
 * Tests the blood-unit modification classes without a database by building their inputs directly.
 * UnitRow makes a one-row table shaped like a unit read, SettingsAt creates ModificationSettings
 * without running its constructor and fills its private fields, and TargetUnit builds a target
 * unit through the base constructor only. These helpers depend on private field, property and
 * method names of the business classes, so renaming those breaks the tests at run time. The other
 * tests cover exception report rows, target product and expiration, transaction steps,
 * modification codes and supply lot checks; one test expects the real settings constructor to fail
 * on the connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using NUnit.Framework;
using renrelio.vbecs.BOL.Models.Modify;
using renrelio.vbecs.Common;
using renrelio.vbecs.ExceptionManagement;

namespace renrelio.vbecs.BOL.Tests
{
	/// <summary>
	/// The blood-unit modification classes. A modification starts from the division's time,
	/// which only the database gives; the rest is checked on units, supplies and steps built from
	/// rows as the database would give them.
	/// </summary>
	[TestFixture]
	public class ModificationTest
	{
		/// <summary>
		/// Every column is typed so BloodUnit reads typed values; unitCost is object so
		/// DBNull.Value can be passed for a missing cost, and the label type is the only other part
		/// that varies.
		/// </summary>
		private static DataRow UnitRow(string labelTypeCode, object unitCost)
		{
			DataTable table = new DataTable();
			table.Columns.Add("BloodUnitGuid", typeof(Guid));
			table.Columns.Add("EyeReadableUnitId", typeof(string));
			table.Columns.Add("ProductCode", typeof(string));
			table.Columns.Add("DonationTypeCode", typeof(string));
			table.Columns.Add("UnitDivisionId", typeof(string));
			table.Columns.Add("LabelTypeCode", typeof(string));
			table.Columns.Add("OriginalVolume", typeof(int));
			table.Columns.Add("ProductTypeText", typeof(string));
			table.Columns.Add("UnitStatusCode", typeof(string));
			table.Columns.Add("UnitStatusText", typeof(string));
			table.Columns.Add("UnitCost", typeof(decimal));
			table.Columns.Add("UnitExpirationDate", typeof(DateTime));
			// Rows.Add returns the new row still attached to its table, so callers can reach its
			// Table.
			return table.Rows.Add(Guid.NewGuid(), "W1234", "E0336", "V", "A0", labelTypeCode, 300, "Red Blood Cells", "D", "Discarded", unitCost, new DateTime(2026, 12, 20));
		}

		/// <summary>
		/// Settings of an open thaw at the time, as the controllers get them (the settings' own
		/// constructor reads the division's time from the database).
		/// </summary>
		private static ModificationSettings SettingsAt(DateTime modificationDateTime)
		{
			// GetUninitializedObject runs no constructor at all, so the parameterless
			// BaseBusinessObject constructor is then invoked on the same object to run the base
			// initialization.
			ModificationSettings settings = (ModificationSettings)FormatterServices.GetUninitializedObject(typeof(ModificationSettings));
			typeof(BaseBusinessObject).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(settings, null);
			// Only the modification with code T, the tech, the time and the open method are set;
			// any other field keeps its default value.
			foreach (KeyValuePair<string, object> field in new Dictionary<string, object> { { "_modification", new ProductModificationParameter(new GetDivisionProductModificationsDao { ProductModificationCode = "T" }) },
				{ "_modificationTechId", "tech" }, { "_modificationDateTime", modificationDateTime }, { "_modificationMethod", ModifyUnitMethod.Open } })
				typeof(ModificationSettings).GetField(field.Key, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, field.Value);
			return settings;
		}

		/// <summary>
		/// A target unit as its constructor makes it, of the source unit's row where the
		/// constructor reads the unit from the database.
		/// </summary>
		private static T TargetUnit<T>(ModificationSettings settings, params GetTargetProductsDao[] products) where T : BaseTargetUnit
		{
			T unit = (T)FormatterServices.GetUninitializedObject(typeof(T));
			typeof(BaseTargetUnit).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(ModificationSettings) }, null).Invoke(unit, new object[] { settings });
			typeof(BaseTargetUnit).GetProperty("NewUnit").SetValue(unit, new BloodUnit(UnitRow("I", 100m)));
			typeof(BaseTargetUnit).GetMethod("MakeNew", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(unit, null);
			typeof(BaseTargetUnit).GetProperty("TargetBloodProducts").SetValue(unit, products);
			return unit;
		}

		[Test]
		public void EachDeclaredExceptionKindsRowHoldsOnlyItsProceduresParametersAndAllItsRequiredOnes()
		{
			LogonUser.LogonUserDivisionCode = "589";
			DataTable testRow = new DataTable();
			foreach (string column in new[] { "OrderedTestGuid", "PatientOrderGuid", "PatientGuid" })
				testRow.Columns.Add(column, typeof(Guid));
			foreach (string column in new[] { "PatientFirstName", "PatientMiddleName", "PatientLastName", "PatientNameSuffix", "PatientSsn", "OrderableTest" })
				testRow.Columns.Add(column, typeof(string));
			// Values follow the column order, the three GUIDs first and then the six strings.
			OrderedTest orderedTest = new OrderedTest(testRow.Rows.Add(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), "JOHN", "Q", "DOE", "", "123456789", "ABS"));

			Dictionary<Type, ExceptionReport> reports = new Dictionary<Type, ExceptionReport>();
			// Each stored procedure type gets its own report, keyed by that type, which the
			// matching generator then fills.
			foreach (Type kind in new[] { typeof(VbecsStoredProcs.InsertExceptionUnitModification), typeof(VbecsStoredProcs.InsertExceptionPatientTest),
				typeof(VbecsStoredProcs.InsertExceptionPatientTestInactivated), typeof(VbecsStoredProcs.InsertExceptionQC) })
				reports[kind] = new ExceptionReport(ExceptionType.ExpirationDateExtended, "comment", "user");
			reports[typeof(VbecsStoredProcs.InsertExceptionUnitModification)].GenerateExceptionUnitModification(new BloodUnit(UnitRow("I", 100m)),
				SettingsAt(new DateTime(2026, 12, 14, 10, 0, 0)), DateTime.MinValue, new Supply(Supply.GetEmptySupplyTable().NewRow()));
			reports[typeof(VbecsStoredProcs.InsertExceptionPatientTest)].GenerateExceptionPatientTest(orderedTest, "37", "Neg", DateTime.Today, "tech");
			reports[typeof(VbecsStoredProcs.InsertExceptionPatientTestInactivated)].GenerateExceptionPatientTestInactivated(orderedTest, "tech");
			reports[typeof(VbecsStoredProcs.InsertExceptionQC)].GenerateExceptionQC(Guid.Empty, Guid.Empty, Guid.NewGuid(), Guid.NewGuid(), "0", "2+", "IS", "tech");

			foreach (KeyValuePair<Type, ExceptionReport> report in reports)
			{
				// For each report, the dbo.spInsert prefix plus the row's table name must equal
				// the type's StoredProcName constant.
				DataTable row = report.Value.ExceptionData.Table;
				Assert.AreEqual(report.Key.GetField("StoredProcName").GetValue(null), "dbo.spInsert" + row.TableName);
				// Parameter names are the type's other constants with their first character
				// removed; constants whose names start with lastupdate are left out of the
				// comparison.
				IEnumerable<string> parameters = report.Key.GetFields().Where(f => f.IsLiteral && f.Name != "StoredProcName" && !f.Name.StartsWith("lastupdate")).Select(f => ((string)f.GetValue(null)).Substring(1));
				// Column names are lowercased before comparing; every column must be a parameter,
				// and every required parameter must be a column.
				IEnumerable<string> columns = row.Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToLower());
				CollectionAssert.IsSubsetOf(columns, parameters, row.TableName);
				CollectionAssert.IsSubsetOf((string[])report.Key.GetField("RequiredParameters").GetValue(null), columns, row.TableName);
			}
		}

		[Test]
		public void AModifiedUnitIsSavedInTheOnlyProductItCanBecome()
		{
			// ExpirationHours of 24, counted from the settings' modification time, gives an
			// expiration exactly one day later.
			GetTargetProductsDao thawed = new GetTargetProductsDao { BloodProductGUID = Guid.NewGuid(), ExpirationHours = 24 };
			ModifiedTargetUnit target = TargetUnit<ModifiedTargetUnit>(SettingsAt(new DateTime(2026, 12, 14, 10, 0, 0)), thawed);
			// With a single candidate product, the row gets that product's GUID without one being
			// chosen.
			DataRow row = target.LoadBloodUnitInformation(DAL.BloodUnit.GetEmptyBloodUnitTableSchema(false).NewRow());
			Assert.AreEqual(thawed.BloodProductGUID, row["BloodProductGuid"]);
			Assert.AreEqual(new DateTime(2026, 12, 15, 10, 0, 0), target.CalculatedTargetExpirationDate);
		}

		[Test]
		public void EditingAPoolLetsTheModificationStayUnassigned()
		{
			ModificationSettings settings = SettingsAt(new DateTime(2026, 12, 14, 10, 0, 0));
			// An unassigned modification makes the settings invalid unless a pool is being edited.
			settings.Modification = new ProductModificationParameter();
			Assert.IsFalse(settings.IsValid);
			settings.IsEditPool = true;
			Assert.IsTrue(settings.IsValid);
		}

		[Test]
		public void ASplitUnitOfAChosenProductExpiresAsThatProductKeepsAndOnlyALaterDateIsAnExtension()
		{
			LogonUser.LogonUserDivisionCode = "589";
			// Two candidates, 24 and 120 hours; choosing the 120-hour one sets the new unit's
			// expiration five days after the modification time, and an expiration equal to that
			// computed one yields no extension exception.
			GetTargetProductsDao day = new GetTargetProductsDao { BloodProductGUID = Guid.NewGuid(), ExpirationHours = 24 };
			GetTargetProductsDao week = new GetTargetProductsDao { BloodProductGUID = Guid.NewGuid(), ExpirationHours = 120 };
			SplitTargetUnit target = TargetUnit<SplitTargetUnit>(SettingsAt(new DateTime(2026, 12, 14, 10, 0, 0)), day, week);

			target.TargetBloodProduct = new BloodProduct { BloodProductGuid = week.BloodProductGUID };
			Assert.AreEqual(new DateTime(2026, 12, 19, 10, 0, 0), target.NewUnit.BloodUnitMedia.UnitExpirationDate);
			Assert.IsEmpty(target.GetExpirationDateExtensionException());

			// Moving the expiration past the computed one yields exactly one
			// ExpirationDateExtended exception whose row carries the new date.
			target.NewUnit.BloodUnitMedia.UnitExpirationDate = new DateTime(2026, 12, 20);
			DataRow extension = target.GetExpirationDateExtensionException().Single().ExceptionData;
			Assert.AreEqual(new DateTime(2026, 12, 20), extension["UnitExpirationDate"]);
			Assert.AreEqual((int)ExceptionType.ExpirationDateExtended, extension["ExceptionTypeId"]);
		}

		[Test]
		public void AModificationStartsFromTheDivisionTimeAndEndsInTheConnectionError()
		{
			LogonUser.LogonUserDivisionCode = "589";
			// The real ModificationSettings constructor reads the division time, so without a
			// reachable database it throws SqlConnectionException before SplitController receives
			// it.
			Assert.Throws<SqlConnectionException>(delegate { new SplitController(new ModificationSettings()); });
		}

		[Test]
		public void AUnitReadFromItsRowIsWrittenBackAndNamedInTheFinalStatusRule()
		{
			// A DBNull cost reads back as -1.
			BloodUnit unit = new BloodUnit(UnitRow("I", DBNull.Value));
			// For label type I, the full code is the product code followed by the donation type
			// and the division, E0336 + V + A0; for label type C, as the last assertion shows, it
			// is the product code alone.
			Assert.AreEqual("E0336VA0", unit.FullProductCode);
			Assert.AreEqual(-1, unit.BloodUnitFinance.UnitCost);
			Assert.AreEqual(300, unit.OriginalVolume);
			Assert.AreEqual("Unit W1234, Red Blood Cells has the status Discarded and cannot be modified.", ModifyBusinessRules.GetBR26_33ErrorText(unit).ResString);

			int volumeChanges = 0;
			// Setting OriginalVolume raises OriginalVolumeChanged; the count is checked after the
			// row is written, so writing must not raise it again.
			unit.OriginalVolumeChanged += delegate { volumeChanges++; };
			unit.OriginalVolume = 150;
			unit.SetEyeReadableUnitId("W1234A", false);
			// The written row keeps the label type, gets record status A and the volume as a
			// decimal, and this schema has no RowVersion column.
			DataRow row = unit.LoadDataRowFromThis(DAL.BloodUnit.GetEmptyBloodUnitTableSchema(false).NewRow());
			Assert.AreEqual(1, volumeChanges);
			Assert.AreEqual("W1234A", row["EyeReadableUnitId"]);
			Assert.AreEqual(150m, row["OriginalVolume"]);
			Assert.AreEqual("I", row["LabelTypeCode"]);
			Assert.AreEqual("A", row["RecordStatusCode"]);
			Assert.IsFalse(row.Table.Columns.Contains("RowVersion"));

			Assert.AreEqual("E0336", new BloodUnit(UnitRow("C", 120m)).FullProductCode);
		}

		[Test]
		public void TheDivisionsModificationSettingTellsWhichModificationItIs()
		{
			// A parameter built without a DAO is unassigned, and the type checks such as IsThaw
			// are false.
			ProductModificationParameter none = new ProductModificationParameter();
			Assert.IsTrue(none.IsUnAssigned);
			Assert.IsFalse(none.IsThaw);

			// Code V reads as a volume reduction named Volume Reduced and not a pool; code U
			// counts as a pool type.
			ProductModificationParameter reduce = new ProductModificationParameter(new GetDivisionProductModificationsDao { ProductModificationCode = "V", ProductModificationCost = 12.5m });
			Assert.IsFalse(reduce.IsUnAssigned);
			Assert.IsTrue(reduce.IsVolumeReduce);
			Assert.IsFalse(reduce.IsAnyPoolType);
			Assert.AreEqual("Volume Reduced", reduce.ProductModificationText);
			Assert.IsTrue(new ProductModificationParameter(new GetDivisionProductModificationsDao { ProductModificationCode = "U" }).IsAnyPoolType);
		}

		[Test]
		public void ATransactionLeavesOutStepsWithoutRowsAndStampsOnlyTheStepsAskedFor()
		{
			DataTable supplies = DAL.ModificationService.GetEmptyModificationSupplyTable(false);
			// One supply row; the exception table gets a single GUID column and one row.
			supplies.Rows.Add(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), "A");
			DataTable exceptions = new DataTable("ExceptionUnitModification");
			exceptions.Columns.Add("BloodUnitGuid", typeof(Guid));
			exceptions.Rows.Add(Guid.NewGuid());

			// Steps added: an empty step, then supplies and exceptions with rows, then an empty
			// equipment table; only steps with rows are kept, so two procedure names remain in
			// their order.
			SprocTransaction transaction = new SprocTransaction(UpdateFunction.ADDUPDATE);
			transaction.AddStep(TransactionStep.EmptyStep, true);
			transaction.AddStep(new TransactionStep("dbo.spInsertModificationSupply", supplies), true);
			transaction.AddStep(new TransactionStep("dbo.spInsertExceptionUnitModification", exceptions), false);
			transaction.AddStep(new TransactionStep("dbo.spInsertModificationEquipment", DAL.ModificationService.GetEmptyModificationEquipmentTable(false)), true);

			CollectionAssert.AreEqual(new[] { "dbo.spInsertModificationSupply", "dbo.spInsertExceptionUnitModification" }, transaction.SprocNames);
			// The bool passed with a step asks for stamping: the supply table gets
			// LastUpdateFunctionId set to ADDUPDATE, while the exception table, added with false,
			// gets no such column.
			Assert.AreEqual((int)UpdateFunction.ADDUPDATE, ((DataTable)transaction.DataTables[0]).Rows[0]["LastUpdateFunctionId"]);
			Assert.IsFalse(((DataTable)transaction.DataTables[1]).Columns.Contains("LastUpdateFunctionId"));
		}

		[Test]
		public void ASupplyLotKeepsItsQuantityWithinTheLotAndAsksForACommentWhenUnsatisfactory()
		{
			// The lot quantity bounds the available quantity: 11 out of 10 is invalid, while 4 out
			// of 10 is valid and kept as set.
			Supply supply = new Supply(Supply.GetEmptySupplyTable().NewRow());
			supply.LotQuantity = 10;
			supply.AvailableQuantity = 11;
			Assert.IsFalse(supply.IsValid);
			supply.AvailableQuantity = 4;
			Assert.IsTrue(supply.IsValid);
			Assert.AreEqual(4, supply.AvailableQuantity);

			// An unsatisfactory lot with no comment given is invalid, and marking it satisfactory
			// again makes it valid.
			supply.SatisfactoryIndicator = false;
			Assert.IsFalse(supply.IsValid);
			supply.SatisfactoryIndicator = true;
			Assert.IsTrue(supply.IsValid);
			// An empty supply row has the NotSpecified supply type.
			Assert.AreEqual(SupplyType.NotSpecified.SupplyTypeId, supply.SupplyTypeId);
		}
	}
}
