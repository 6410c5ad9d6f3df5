using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A division's order alerts: on the users' screens (an icon refreshed every so many
	/// seconds) and on a printer, each telling of every order or of those needed within some
	/// hours. A value out of its range is refused with a BusinessObjectException.
	/// </summary>
	public class DivisionAlerts
	{
		private int _iconRefreshRate;
		private int _iconOrdersNeededHours;
		private int _printerOrdersNeededHours;

		internal DivisionAlerts(DataRow divisionRow)
		{
			IconAlertsIndicator = StDbNullConvert.ToBool(Division.Value(divisionRow, "IconAlertsIndicator"), false);
			_iconRefreshRate = StDbNullConvert.ToInt32(Division.Value(divisionRow, "IconRefreshRate"));
			IconOrderAlertType = (OrderAlertTypeCode)StDbNullConvert.ToChar(Division.Value(divisionRow, "IconOrderAlertTypeCode") == System.DBNull.Value ? (char)OrderAlertTypeCode.AllOrders : divisionRow["IconOrderAlertTypeCode"]);
			_iconOrdersNeededHours = StDbNullConvert.ToInt32(Division.Value(divisionRow, "IconOrdersNeededHours"));
			PrinterAlertsIndicator = StDbNullConvert.ToBool(Division.Value(divisionRow, "PrinterAlertsIndicator"), false);
			PrinterAlertsPrinterName = StDbNullConvert.ToString(Division.Value(divisionRow, "PrinterAlertsPrinterName"));
			PrinterOrderAlertType = (OrderAlertTypeCode)StDbNullConvert.ToChar(Division.Value(divisionRow, "PrinterOrderAlertTypeCode") == System.DBNull.Value ? (char)OrderAlertTypeCode.AllOrders : divisionRow["PrinterOrderAlertTypeCode"]);
			_printerOrdersNeededHours = StDbNullConvert.ToInt32(Division.Value(divisionRow, "PrinterOrdersNeededHours"));
			IsDirty = false;
		}

		public bool IsDirty { get; set; }

		public bool IconAlertsIndicator { get; set; }

		/// <summary>
		/// Seconds between refreshes of the alert icon: 30 to 600 (0 while unset).
		/// </summary>
		public int IconRefreshRate
		{
			get { return _iconRefreshRate; }
			set
			{
				_iconRefreshRate = CheckRange("The icon refresh rate", value, 30, 600);
				IsDirty = true;
			}
		}

		public OrderAlertTypeCode IconOrderAlertType { get; set; }

		/// <summary>
		/// Hours within which an order is needed for the icon to tell of it: 1 to 72 (0 while unset).
		/// </summary>
		public int IconOrdersNeededHours
		{
			get { return _iconOrdersNeededHours; }
			set
			{
				_iconOrdersNeededHours = CheckRange("The icon alert hours", value, 1, 72);
				IsDirty = true;
			}
		}

		public bool PrinterAlertsIndicator { get; set; }

		public string PrinterAlertsPrinterName { get; set; }

		public OrderAlertTypeCode PrinterOrderAlertType { get; set; }

		/// <summary>
		/// Hours within which an order is needed for the printer to tell of it: 1 to 72 (0 while unset).
		/// </summary>
		public int PrinterOrdersNeededHours
		{
			get { return _printerOrdersNeededHours; }
			set
			{
				_printerOrdersNeededHours = CheckRange("The printer alert hours", value, 1, 72);
				IsDirty = true;
			}
		}

		private static int CheckRange(string name, int value, int minimum, int maximum)
		{
			if (value != 0 && (value < minimum || value > maximum))
				throw new BusinessObjectException(StrRes.SysErrMsg.Common.RangeError(name, minimum, maximum).ResString);
			return value;
		}

		/// <summary>
		/// The settings as the division's alerts row is saved.
		/// </summary>
		internal DataTable GetSaveTable(string divisionCode)
		{
			DataTable alerts = new DataTable("DivisionAlerts");
			alerts.Columns.Add("DivisionCode");
			alerts.Columns.Add("IconAlertsIndicator", typeof(bool));
			alerts.Columns.Add("IconRefreshRate", typeof(int));
			alerts.Columns.Add("IconOrderAlertTypeCode");
			alerts.Columns.Add("IconOrdersNeededHours", typeof(int));
			alerts.Columns.Add("PrinterAlertsIndicator", typeof(bool));
			alerts.Columns.Add("PrinterAlertsPrinterName");
			alerts.Columns.Add("PrinterOrderAlertTypeCode");
			alerts.Columns.Add("PrinterOrdersNeededHours", typeof(int));
			alerts.Rows.Add(divisionCode, IconAlertsIndicator, IconRefreshRate, ((char)IconOrderAlertType).ToString(), IconOrdersNeededHours,
				PrinterAlertsIndicator, StDbNullConvert.From(PrinterAlertsPrinterName), ((char)PrinterOrderAlertType).ToString(), PrinterOrdersNeededHours);
			return alerts;
		}

		/// <summary>
		/// The kinds of order alert a division can print.
		/// </summary>
		public static DataTable GetOrderAlertTypeList()
		{
			return DAL.ReferenceData.GetOrderAlertTypes();
		}
	}
}
