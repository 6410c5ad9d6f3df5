using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The supplies of the division.
	/// </summary>
	public class Supply
	{
		/// <summary>
		/// The supplies of the logged-on division received and expiring within the dates, of the
		/// types listed (comma-separated ids; all where empty), only those used out of first-in
		/// first-out order where asked.
		/// </summary>
		public static DataTable GetSupplyInventoryReportData(DateTime receiptStartDate, DateTime receiptEndDate, DateTime expirationStartDate, DateTime expirationEndDate, bool nonFIFOOnly, string supplyTypeIds)
		{
			return StoredProcedure.GetDataTable("dbo.spGetSupplyInventoryReport",
				StoredProcedure.MakeParameter("@receiptstartdate", receiptStartDate),
				StoredProcedure.MakeParameter("@receiptenddate", receiptEndDate),
				StoredProcedure.MakeParameter("@expirationstartdate", expirationStartDate),
				StoredProcedure.MakeParameter("@expirationenddate", expirationEndDate),
				StoredProcedure.MakeParameter("@nonfifoonly", nonFIFOOnly),
				StoredProcedure.MakeParameter("@supplytypeids", supplyTypeIds),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
		}

		/// <summary>
		/// The supply of the GUID; no row when there is none.
		/// </summary>
		public static DataTable GetSupplyByGuid(Guid supplyGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetSupplyByGuid", StoredProcedure.MakeParameter("@supplyguid", supplyGuid));
		}

		/// <summary>
		/// The supplies of the logged-on division of the type (all types for the type id of
		/// "All Supplies"), the unsatisfactory ones too where asked.
		/// </summary>
		public static DataTable GetSupplies(int supplyTypeId, bool includeUnsatisfactory)
		{
			return StoredProcedure.GetDataTable("dbo.spGetSupplies",
				StoredProcedure.MakeParameter("@supplytypeid", supplyTypeId),
				StoredProcedure.MakeParameter("@includeunsatisfactory", includeUnsatisfactory),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
		}

		public static DataTable GetSupplyByInvoiceLotNumber(string invoiceNumber, string lotNumber, int supplyTypeId)
		{
			return StoredProcedure.GetDataTable("dbo.spGetSupplyByInvoiceLotNumber",
				StoredProcedure.MakeParameter("@invoicenumber", invoiceNumber),
				StoredProcedure.MakeParameter("@lotnumber", lotNumber),
				StoredProcedure.MakeParameter("@supplytypeid", supplyTypeId),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
		}

		/// <summary>
		/// The names of the supplies of the logged-on division (SupplyName), of the manufacturer
		/// where one is given.
		/// </summary>
		public static DataTable GetSupplyNameList(string manufacturerName)
		{
			return StoredProcedure.GetDataTable("dbo.spGetSupplyNameList",
				StoredProcedure.MakeParameter("@manufacturername", manufacturerName),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
		}

		/// <summary>
		/// The columns of a supply as its business object keeps them (its update date and row
		/// version it keeps apart).
		/// </summary>
		public static DataTable GetEmptySupplyTable()
		{
			DataTable table = GetInsertSupplyDataTable();
			table.Columns.Add("SupplyTypeText", typeof(string));
			table.Columns.Add("InventoryChangeDate", typeof(DateTime));
			return table;
		}

		/// <summary>
		/// The columns dbo.spInsertSupply takes.
		/// </summary>
		public static DataTable GetInsertSupplyDataTable()
		{
			return ModificationService.EmptyTable("Supply", false, "SupplyGuid", typeof(Guid), "SupplyName", typeof(string), "SupplyTypeId", typeof(int),
				"SatisfactoryIndicator", typeof(bool), "AvailableQuantity", typeof(int), "InvoiceNumber", typeof(string), "LotNumber", typeof(string),
				"LotExpirationDate", typeof(DateTime), "ManufacturerName", typeof(string), "ReceiptDate", typeof(DateTime), "ReceiptTechId", typeof(string),
				"LotQuantity", typeof(int), "Comments", typeof(string), "DivisionCode", typeof(string), "LastUpdateUser", typeof(string));
		}

		/// <summary>
		/// Inserts the supplies and their workload in one transaction.
		/// </summary>
		public static bool InsertSupplies(DataTable supplies, DataTable workload)
		{
			return new StoredProcedure().TransactionalGetValue(
				new string[] { VbecsStoredProcs.InsertSupply.StoredProcName, VbecsStoredProcs.InsertWorkloadEvents.StoredProcName },
				new DataTable[] { supplies, workload }) == 0;
		}

		/// <summary>
		/// Updates the quantity, comment and change date of the supplies and inserts their
		/// workload in one transaction.
		/// </summary>
		public static bool UpdateSupplyUsage(DataTable supplies, DataTable workload, UpdateFunction lastUpdateFunctionId)
		{
			return new StoredProcedure().TransactionalGetValue(
				new string[] { "dbo.spUpdateSupplyUsage", VbecsStoredProcs.InsertWorkloadEvents.StoredProcName },
				new DataTable[] { Utility.AppendLastUpdateInformation(supplies, lastUpdateFunctionId), Utility.AppendLastUpdateInformation(workload, lastUpdateFunctionId) }) == 0;
		}
	}
}
