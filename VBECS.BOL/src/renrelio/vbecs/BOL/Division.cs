using System;
using System.Collections.Generic;
using System.Data;
using renrelio.vbecs.BOL.Models;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A division of the blood bank: its code, name, printer, status, the settings its users
	/// maintain (lock timeout, medical director, login message, reactivity phases) and its
	/// order alert settings.
	/// </summary>
	public class Division : BaseBusinessObject
	{
		private int _lockInactivityTimeoutMin;
		private ReactivityPhase _reactivityPhaseCode;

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
		/// The division of a row holding the division's columns (settings and alert columns
		/// the row lacks keep their defaults).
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

		/// <summary>
		/// How the division tests patients: as a full service or as a transfusion service only
		/// (ServiceTypeIndicator).
		/// </summary>
		public PatientTestingConfiguration PatientTestingConfiguration
		{
			get { return ServiceTypeIndicator ? PatientTestingConfiguration.FullService : PatientTestingConfiguration.TransfusionService; }
		}

		public string MedicalDirectorName
		{
			get { return _medicalDirectorName; }
			set
			{
				_medicalDirectorName = value;
				RuleBroken("MedicalDirectorNameTooLong", value != null && value.Length > 50);
				IsDirty = true;
			}
		}
		private string _medicalDirectorName;

		public string LoginMessageText
		{
			get { return _loginMessageText; }
			set
			{
				_loginMessageText = value;
				IsDirty = true;
			}
		}
		private string _loginMessageText;

		/// <summary>
		/// Minutes of inactivity after which a user's record locks expire: 5 to 15.
		/// </summary>
		public int LockInactivityTimeoutMin
		{
			get { return _lockInactivityTimeoutMin; }
			set
			{
				if (value < 5 || value > 15)
					throw new BusinessObjectException(StrRes.SysErrMsg.Common.RangeError("The lock timeout", 5, 15).ResString);
				_lockInactivityTimeoutMin = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// The phases the division reads antibody screens and crossmatches in.
		/// </summary>
		public ReactivityPhase ReactivityPhaseCode
		{
			get { return _reactivityPhaseCode; }
			set
			{
				_reactivityPhaseCode = value;
				IsDirty = true;
			}
		}

		public DivisionAlerts DivisionAlerts { get; private set; }

		public override bool IsDirty
		{
			get { return base.IsDirty || (DivisionAlerts != null && DivisionAlerts.IsDirty); }
			set { base.IsDirty = value; }
		}

		/// <summary>
		/// Saves the division's settings and its alert settings.
		/// </summary>
		public void Persist(UpdateFunction lastUpdateFunction)
		{
			DataTable division = new DataTable("Division");
			foreach (string column in new string[] { "DivisionCode", "MedicalDirectorName", "LoginMessageText", "ReactivityPhaseCode", "LockInactivityTimeoutMin", "RowVersion" })
				division.Columns.Add(column, column == "RowVersion" ? typeof(byte[]) : column == "LockInactivityTimeoutMin" ? typeof(int) : typeof(string));
			division.Rows.Add(LoadDataRowFromThis(division.NewRow()));
			DataTable alerts = DivisionAlerts.GetSaveTable(DivisionCode);
			DAL.Division.UpdateDivision(division, alerts, lastUpdateFunction);
			IsDirty = DivisionAlerts.IsDirty = false;
		}

		protected override void LoadFromDataRow(DataRow dtRow)
		{
			if (dtRow == null)
				throw new ArgumentNullException("dtRow");

			Utility.RequireNonNullColumns(dtRow, "DivisionCode", "DivisionName", "RecordStatusCode");
			DivisionCode = dtRow["DivisionCode"].ToString().Trim();
			DivisionName = dtRow["DivisionName"].ToString().Trim();
			IsActive = Utility.GetIsActiveStatusByStatusCode(dtRow["RecordStatusCode"]);
			PrinterName = StDbNullConvert.ToString(Value(dtRow, "PrinterName"));
			ServiceTypeIndicator = StDbNullConvert.ToBool(Value(dtRow, "ServiceTypeIndicator"), true);
			_medicalDirectorName = StDbNullConvert.ToString(Value(dtRow, "MedicalDirectorName"));
			_loginMessageText = StDbNullConvert.ToString(Value(dtRow, "LoginMessageText"));
			_lockInactivityTimeoutMin = StDbNullConvert.ToInt32(Value(dtRow, "LockInactivityTimeoutMin") == DBNull.Value ? 5 : dtRow["LockInactivityTimeoutMin"]);
			_reactivityPhaseCode = (ReactivityPhase)StDbNullConvert.ToChar(Value(dtRow, "ReactivityPhaseCode") == DBNull.Value ? (char)ReactivityPhase.AllPhases : dtRow["ReactivityPhaseCode"]);
			RowVersion = StDbNullConvert.ToRowversion(Value(dtRow, "RowVersion"));
			DivisionAlerts = new DivisionAlerts(dtRow);
			IsNew = IsDirty = false;
		}

		/// <summary>
		/// The column's value; DBNull where the row has no such column.
		/// </summary>
		internal static object Value(DataRow dtRow, string columnName)
		{
			return dtRow.Table.Columns.Contains(columnName) ? dtRow[columnName] : DBNull.Value;
		}

		public override DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			Utility.RequireColumns(dtRow, "DivisionCode");
			dtRow["DivisionCode"] = DivisionCode;
			if (dtRow.Table.Columns.Contains("MedicalDirectorName"))
			{
				dtRow["MedicalDirectorName"] = StDbNullConvert.From(MedicalDirectorName);
				dtRow["LoginMessageText"] = StDbNullConvert.From(LoginMessageText);
				dtRow["ReactivityPhaseCode"] = ((char)ReactivityPhaseCode).ToString();
				dtRow["LockInactivityTimeoutMin"] = LockInactivityTimeoutMin;
				dtRow["RowVersion"] = StDbNullConvert.From(RowVersion);
			}
			return dtRow;
		}
	}
}
