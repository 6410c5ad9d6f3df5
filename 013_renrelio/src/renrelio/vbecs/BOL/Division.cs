using System;
using System.Collections.Generic;
using System.Data;
using renrelio.vbecs.BOL.Models;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A division of the blood bank: its code, name, printer and status.
	/// </summary>
	public class Division : BaseBusinessObject
	{
		/// <summary>
		/// The service that lists the divisions for the admin screens.
		/// </summary>
		public interface IDivisionService
		{
			IEnumerable<DivisionModel> GetDivisions(Action<Exception> exceptionCallback);
		}

		/// <summary>
		/// The division of the code, read from the database.
		/// </summary>
		public Division(string divisionCode)
			: this(DAL.Division.GetDivision(divisionCode))
		{
		}

		/// <summary>
		/// The division of a row holding the division's columns.
		/// </summary>
		public Division(DataRow dtRow)
		{
			LoadFromDataRow(dtRow);
		}

		public string DivisionCode { get; private set; }

		public string DivisionName { get; private set; }

		public bool IsActive { get; private set; }

		/// <summary>
		/// The division's default printer; null where it has none.
		/// </summary>
		public string PrinterName { get; private set; }

		/// <summary>
		/// True for a full-service division, false for a transfusion-only one.
		/// </summary>
		public bool ServiceTypeIndicator { get; private set; }

		protected override void LoadFromDataRow(DataRow dtRow)
		{
			if (dtRow == null)
				throw new ArgumentNullException("dtRow");

			Utility.RequireNonNullColumns(dtRow, "DivisionCode", "DivisionName", "RecordStatusCode");
			DivisionCode = dtRow["DivisionCode"].ToString().Trim();
			DivisionName = dtRow["DivisionName"].ToString().Trim();
			IsActive = Utility.GetIsActiveStatusByStatusCode(dtRow["RecordStatusCode"]);
			PrinterName = dtRow.Table.Columns.Contains("PrinterName") ? StDbNullConvert.ToString(dtRow["PrinterName"]) : null;
			ServiceTypeIndicator = !dtRow.Table.Columns.Contains("ServiceTypeIndicator") || StDbNullConvert.ToBool(dtRow["ServiceTypeIndicator"], true);
			RowVersion = dtRow.Table.Columns.Contains("RowVersion") ? StDbNullConvert.ToRowversion(dtRow["RowVersion"]) : null;
			IsNew = IsDirty = false;
		}

		public override DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			Utility.RequireColumns(dtRow, "DivisionCode", "DivisionName", "RecordStatusCode");
			dtRow["DivisionCode"] = DivisionCode;
			dtRow["DivisionName"] = DivisionName;
			dtRow["RecordStatusCode"] = Utility.GetRecordStatusCodeCharFromBoolean(IsActive);
			return dtRow;
		}
	}
}
