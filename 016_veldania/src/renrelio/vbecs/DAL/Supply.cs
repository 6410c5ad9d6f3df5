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
	}
}
