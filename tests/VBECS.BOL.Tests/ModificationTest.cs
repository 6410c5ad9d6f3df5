using System;
using System.Data;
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
			return table.Rows.Add(Guid.NewGuid(), "W1234", "E0336", "V", "A0", labelTypeCode, 300, "Red Blood Cells", "D", "Discarded", unitCost, new DateTime(2026, 12, 20));
		}

		[Test]
		public void AModificationStartsFromTheDivisionTimeAndEndsInTheConnectionError()
		{
			LogonUser.LogonUserDivisionCode = "589";
			Assert.Throws<SqlConnectionException>(delegate { new SplitController(new ModificationSettings()); });
		}

		[Test]
		public void AUnitReadFromItsRowIsWrittenBackAndNamedInTheFinalStatusRule()
		{
			BloodUnit unit = new BloodUnit(UnitRow("I", DBNull.Value));
			Assert.AreEqual("E0336VA0", unit.FullProductCode);
			Assert.AreEqual(-1, unit.BloodUnitFinance.UnitCost);
			Assert.AreEqual(300, unit.OriginalVolume);
			Assert.AreEqual("Unit W1234, Red Blood Cells has the status Discarded and cannot be modified.", ModifyBusinessRules.GetBR26_33ErrorText(unit).ResString);

			int volumeChanges = 0;
			unit.OriginalVolumeChanged += delegate { volumeChanges++; };
			unit.OriginalVolume = 150;
			unit.SetEyeReadableUnitId("W1234A", false);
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
			ProductModificationParameter none = new ProductModificationParameter();
			Assert.IsTrue(none.IsUnAssigned);
			Assert.IsFalse(none.IsThaw);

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
			supplies.Rows.Add(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), "A");
			DataTable exceptions = new DataTable("ExceptionUnitModification");
			exceptions.Columns.Add("BloodUnitGuid", typeof(Guid));
			exceptions.Rows.Add(Guid.NewGuid());

			SprocTransaction transaction = new SprocTransaction(UpdateFunction.ADDUPDATE);
			transaction.AddStep(TransactionStep.EmptyStep, true);
			transaction.AddStep(new TransactionStep("dbo.spInsertModificationSupply", supplies), true);
			transaction.AddStep(new TransactionStep("dbo.spInsertExceptionUnitModification", exceptions), false);
			transaction.AddStep(new TransactionStep("dbo.spInsertModificationEquipment", DAL.ModificationService.GetEmptyModificationEquipmentTable(false)), true);

			CollectionAssert.AreEqual(new[] { "dbo.spInsertModificationSupply", "dbo.spInsertExceptionUnitModification" }, transaction.SprocNames);
			Assert.AreEqual((int)UpdateFunction.ADDUPDATE, ((DataTable)transaction.DataTables[0]).Rows[0]["LastUpdateFunctionId"]);
			Assert.IsFalse(((DataTable)transaction.DataTables[1]).Columns.Contains("LastUpdateFunctionId"));
		}

		[Test]
		public void ASupplyLotKeepsItsQuantityWithinTheLotAndAsksForACommentWhenUnsatisfactory()
		{
			Supply supply = new Supply(Supply.GetEmptySupplyTable().NewRow());
			supply.LotQuantity = 10;
			supply.AvailableQuantity = 11;
			Assert.IsFalse(supply.IsValid);
			supply.AvailableQuantity = 4;
			Assert.IsTrue(supply.IsValid);
			Assert.AreEqual(4, supply.AvailableQuantity);

			supply.SatisfactoryIndicator = false;
			Assert.IsFalse(supply.IsValid);
			supply.SatisfactoryIndicator = true;
			Assert.IsTrue(supply.IsValid);
			Assert.AreEqual(SupplyType.NotSpecified.SupplyTypeId, supply.SupplyTypeId);
		}
	}
}
