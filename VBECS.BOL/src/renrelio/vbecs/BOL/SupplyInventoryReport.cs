/*
 * Collects the filter settings for a supply inventory report and turns them into one DAL query.
 * The constructor opens the receipt and expiration ranges to the full DateTime span and starts
 * with no supply types. GetSupplyInventoryReport then narrows the expiration range for the expired
 * and not-expired filters, sets a flag for the non-FIFO filter, and joins the type ids into one
 * comma-separated string.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;

#endregion

namespace renrelio.vbecs.BOL
{
    public class SupplyInventoryReport : VbecsReport
    {
        private SupplyInventoryReportFilter _inventoryFilter;

		public SupplyInventoryReport()
		{
			SupplyTypeIds = new List<string>();
			ExpirationStartDate = DateTime.MinValue;
			ReceiptStartDate = DateTime.MinValue;
			ExpirationEndDate = DateTime.MaxValue;
			ReceiptEndDate = DateTime.MaxValue;
		}

		public List<string> SupplyTypeIds { get; set; }

		public SupplyInventoryReportFilter InventoryFilter
		{
			get { return _inventoryFilter; }
			set
			{
				// Only ExpiredOnly acts here, reopening the expiration range; the other filters
				// leave the dates as they are.
				switch (value)
				{
					case SupplyInventoryReportFilter.ExpiredOnly:
						ExpirationEndDate = DateTime.MaxValue;
						ExpirationStartDate = DateTime.MinValue;
						break;
					case SupplyInventoryReportFilter.NotExpiredOnly:
						break;
					case SupplyInventoryReportFilter.NonFIFO:
						break;
					case SupplyInventoryReportFilter.All:
						break;
				}
				_inventoryFilter = value;
			}
		}

		public DateTime ReceiptStartDate { get; set; }
		public DateTime ReceiptEndDate { get; set; }
		public DateTime ExpirationStartDate { get; set; }
		public DateTime ExpirationEndDate { get; set; }			

        public DataTable GetSupplyInventoryReport()
        {
			bool nonFIFOOnly = InventoryFilter == SupplyInventoryReportFilter.NonFIFO;

			// While the UI will display these if selected it will be more performant to fetch the data at the database with only the rows we need.
			switch (InventoryFilter)
			{
				case SupplyInventoryReportFilter.NotExpiredOnly:
					ExpirationEndDate = DateTime.MaxValue;
					// These assignments overwrite any expiration dates set by the caller, and the
					// new values stay on the object after the call.
					ExpirationStartDate = VBECSDateTime.GetDivisionCurrentDateTime();
					break;
				case SupplyInventoryReportFilter.ExpiredOnly:
					ExpirationEndDate = VBECSDateTime.GetDivisionCurrentDateTime();
					ExpirationStartDate = DateTime.MinValue;
					break;
			}

			string supplyTypeIds = string.Empty;
			// Ids are joined with commas, so "3" and "8" become "3,8"; an empty list passes an
			// empty string.
			if (SupplyTypeIds.Count > 0)
			{
				for (int i = 0; i < SupplyTypeIds.Count; i++)
				{
					supplyTypeIds += SupplyTypeIds[i].ToString();
					if (i < SupplyTypeIds.Count - 1) supplyTypeIds += ",";
				}
			}

			DataTable dT = DAL.Supply.GetSupplyInventoryReportData(ReceiptStartDate, ReceiptEndDate, ExpirationStartDate, ExpirationEndDate, nonFIFOOnly, supplyTypeIds);
			return dT;
		}

		protected override VbecsReportPrinter createReportPrinter()
		{
			return null;
		}

	}
}
