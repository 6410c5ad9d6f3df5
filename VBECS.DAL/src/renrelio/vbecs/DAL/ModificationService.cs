using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The modifications of blood units (thaw, irradiate, wash, split and the rest).
	/// </summary>
	public class ModificationService
	{
		/// <summary>
		/// The modifications made in the logged-on division between the dates, with their costs.
		/// </summary>
		public static DataTable GetUnitModifications(DateTime startDate, DateTime endDate)
		{
			return StoredProcedure.GetDataTable("dbo.spGetUnitModifications",
				StoredProcedure.MakeParameter("@startdate", startDate),
				StoredProcedure.MakeParameter("@enddate", endDate),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
		}

		/// <summary>
		/// The units of the logged-on division the modification can be made to (by the open
		/// method's products or the closed ones'), with the unit id and product code where given;
		/// only those in a status that allows modification unless includeAllStatus.
		/// </summary>
		public static DataTable GetModifiableBloodUnits(ProductModification productModification, bool treatMethodAsOpen, bool includeAllStatus, string unitId, string productCode)
		{
			return StoredProcedure.GetDataTable("dbo.spGetModifiableBloodUnits", WithUnitFilters(unitId, productCode,
				StoredProcedure.MakeParameter("@productmodificationcode", Utility.GetProductModificationCharFromEnum(productModification).ToString()),
				StoredProcedure.MakeParameter("@openindicator", treatMethodAsOpen),
				StoredProcedure.MakeParameter("@includeallstatus", includeAllStatus)));
		}

		/// <summary>
		/// The pooled units of the logged-on division with the unit id and product code (active
		/// ones only, where asked).
		/// </summary>
		public static DataTable GetPooledBloodUnits(bool activeOnly, string unitId, string productCode)
		{
			return StoredProcedure.GetDataTable("dbo.spGetPooledBloodUnits", WithUnitFilters(unitId, productCode,
				StoredProcedure.MakeParameter("@activeonly", activeOnly)));
		}

		/// <summary>
		/// The parameters with the logged-on division's, and the unit id and product code
		/// filters where they are given.
		/// </summary>
		private static SqlParameter[] WithUnitFilters(string unitId, string productCode, params SqlParameter[] parameters)
		{
			List<SqlParameter> all = new List<SqlParameter>(parameters);
			all.Add(StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
			if (!string.IsNullOrEmpty(unitId))
				all.Add(StoredProcedure.MakeParameter("@eyereadableunitid", unitId));
			if (!string.IsNullOrEmpty(productCode))
				all.Add(StoredProcedure.MakeParameter("@productcode", productCode));
			return all.ToArray();
		}

		/// <summary>
		/// The unit as it stood before the modifications that made it.
		/// </summary>
		public static DataTable GetUnitInformationBeforeModfication(Guid bloodUnitGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetUnitInformationBeforeModification", StoredProcedure.MakeParameter("@bloodunitguid", bloodUnitGuid));
		}

		/// <summary>
		/// The modifications (ModificationModel's columns) that made the unit.
		/// </summary>
		public static DataTable GetModificationsByTargetBloodUnitGuid(Guid bloodUnitGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetModificationsByTargetBloodUnitGuid", StoredProcedure.MakeParameter("@targetbloodunitguid", bloodUnitGuid));
		}

		/// <summary>
		/// The units (same unit id) that already stand in the target product and take a split
		/// letter of the unit.
		/// </summary>
		public static DataTable GetSplitTargetUnitCreationConflicts(Guid bloodUnitGuid, Guid targetBloodProductGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetSplitTargetUnitCreationConflicts",
				StoredProcedure.MakeParameter("@bloodunitguid", bloodUnitGuid),
				StoredProcedure.MakeParameter("@targetbloodproductguid", targetBloodProductGuid));
		}

		/// <summary>
		/// The antigen typings of the unit (AntigenTypeId, AntigenTypeName, Positive).
		/// </summary>
		public static DataTable GetSourceUnitAntigens(Guid bloodUnitGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetBloodUnitAntigens", StoredProcedure.MakeParameter("@bloodunitguid", bloodUnitGuid));
		}

		public static DataTable GetEmptyModificationTable(bool isUpdate)
		{
			return EmptyTable("Modification", isUpdate, "ModificationGuid", typeof(Guid), "DivisionCode", typeof(string), "ModificationDate", typeof(DateTime),
				"ModificationMethodCode", typeof(string), "ModificationTechId", typeof(string), "WeldIndicator", typeof(bool),
				"ProductModificationCode", typeof(string), "ModificationCost", typeof(decimal), "RecordStatusCode", typeof(string), "Comments", typeof(string));
		}

		public static DataTable GetEmptyModificationSourceTable(bool isUpdate)
		{
			return EmptyTable("ModificationSource", isUpdate, "ModificationSourceGuid", typeof(Guid), "ModificationGuid", typeof(Guid), "SourceBloodUnitGuid", typeof(Guid),
				"OriginalPoolingUnitIndicator", typeof(bool), "SourceOriginalVolume", typeof(decimal), "SourceBloodProductGuid", typeof(Guid),
				"SourceUnitExpirationDate", typeof(DateTime), "RecordStatusCode", typeof(string));
		}

		public static DataTable GetEmptyModificationTargetTable(bool isUpdate)
		{
			return EmptyTable("ModificationTarget", isUpdate, "ModificationTargetGuid", typeof(Guid), "ModificationGuid", typeof(Guid), "TargetBloodUnitGuid", typeof(Guid),
				"OriginalContainerIndicator", typeof(bool), "LabelVerificationDate", typeof(DateTime), "RecordStatusCode", typeof(string));
		}

		public static DataTable GetEmptyModificationSupplyTable(bool isUpdate)
		{
			return EmptyTable("ModificationSupply", isUpdate, "ModificationSupplyGuid", typeof(Guid), "ModificationTargetGuid", typeof(Guid), "SupplyGuid", typeof(Guid), "RecordStatusCode", typeof(string));
		}

		public static DataTable GetEmptyModificationEquipmentTable(bool isUpdate)
		{
			return EmptyTable("ModificationEquipment", isUpdate, "ModificationEquipmentGuid", typeof(Guid), "ModificationTargetGuid", typeof(Guid), "EquipmentGuid", typeof(Guid), "RecordStatusCode", typeof(string));
		}

		public static DataTable GetEmptyShipmentTable()
		{
			return EmptyTable("Shipment", false, "ShipmentGuid", typeof(Guid), "ProductShipperGuid", typeof(Guid), "InvoiceNumber", typeof(string), "LocalSupplierGuid", typeof(Guid),
				"ShipmentDate", typeof(DateTime), "DivisionCode", typeof(string), "ShipmentDirection", typeof(int), "RecordStatusCode", typeof(string));
		}

		public static DataTable GetEmptyBloodUnitShipmentTable()
		{
			return EmptyTable("BloodUnitShipment", false, "BloodUnitShipmentGuid", typeof(Guid), "BloodUnitGuid", typeof(Guid), "IncomingShipmentGuid", typeof(Guid), "RecordStatusCode", typeof(string));
		}

		public static DataTable GetEmptyOrderedUnitTableForInsert()
		{
			return EmptyTable("OrderedUnit", false, "OrderedUnitGuid", typeof(Guid), "OrderedComponentGuid", typeof(Guid), "OrderedTestGuid", typeof(Guid), "BloodUnitGuid", typeof(Guid),
				"SelectedDate", typeof(DateTime), "SelectedTechId", typeof(string), "CrossmatchRequiredIndicator", typeof(bool), "CrossmatchDate", typeof(DateTime),
				"CrossmatchResultCode", typeof(string), "CrossmatchTechId", typeof(string), "RecordStatusCode", typeof(string), "DivisionCode", typeof(string));
		}

		/// <summary>
		/// An empty table of the columns (name, type, name, type...) a stored procedure takes; an
		/// update's table has the row version too.
		/// </summary>
		internal static DataTable EmptyTable(string tableName, bool isUpdate, params object[] namesAndTypes)
		{
			DataTable table = new DataTable(tableName);
			for (int i = 0; i < namesAndTypes.Length; i += 2)
			{
				table.Columns.Add((string)namesAndTypes[i], (Type)namesAndTypes[i + 1]);
			}
			if (isUpdate)
			{
				table.Columns.Add("RowVersion", typeof(byte[]));
			}
			return table;
		}
	}
}
