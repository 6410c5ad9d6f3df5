using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Shipments of blood units in and out of the division.
	/// </summary>
	public class Shipment
	{
		/// <summary>
		/// The shipments of the logged-on division that came in (incoming) or went out between the
		/// dates.
		/// </summary>
		public static DataTable GetShipments(DateTime startDate, DateTime endDate, bool incoming)
		{
			return StoredProcedure.GetDataTable("dbo.spGetShipmentsForCostAccounting",
				StoredProcedure.MakeParameter("@startdate", startDate),
				StoredProcedure.MakeParameter("@enddate", endDate),
				StoredProcedure.MakeParameter("@incomingindicator", incoming),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
		}
	}
}
