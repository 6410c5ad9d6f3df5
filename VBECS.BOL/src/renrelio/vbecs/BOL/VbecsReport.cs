using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Base of the VBECS reports: the criteria (dates, division, printer, who printed it), the
	/// header and footer, printing, and scheduling for the scheduled report runner. A report
	/// needs a start and an end date, the end not before the start. Scheduling stores the
	/// report's type name and its criteria (its public read-write properties of simple types) as
	/// XML; the runner creates the report by that name and loads the criteria back.
	/// </summary>
	public abstract class VbecsReport : BaseBusinessObject
	{
		private DateTime _startDate;
		private DateTime _endDate;

		protected VbecsReport()
		{
			DivisionCode = LogonUser.LogonUserDivisionCode;
			PrintedBy = LogonUser.LogonUserName;
			CheckDateRules();
		}

		public DateTime StartDate
		{
			get { return _startDate; }
			set
			{
				_startDate = value;
				CheckDateRules();
			}
		}

		public DateTime EndDate
		{
			get { return _endDate; }
			set
			{
				_endDate = value;
				CheckDateRules();
			}
		}

		/// <summary>
		/// The division the report is for.
		/// </summary>
		public string DivisionCode { get; set; }

		/// <summary>
		/// True when the report covers every division.
		/// </summary>
		public bool IsMultiDivisional { get; set; }

		/// <summary>
		/// The printer to print on; the system's default printer where none is named.
		/// </summary>
		public string PrinterName { get; set; }

		/// <summary>
		/// Login id of the user who asked for the report.
		/// </summary>
		public string PrintedBy { get; set; }

		/// <summary>
		/// True for a report the runner prints later.
		/// </summary>
		public bool IsScheduled { get; set; }

		public override void SetInitialBrokenRules(string formName, string ruleSet)
		{
			base.SetInitialBrokenRules(formName, ruleSet);
			CheckDateRules();
		}

		private void CheckDateRules()
		{
			bool startDateNotSet = RuleBroken("StartDateNotSet", _startDate == DateTime.MinValue);
			bool endDateNotSet = RuleBroken("EndDateNotSet", _endDate == DateTime.MinValue);
			RuleBroken("EndDateBeforeStartDate", !startDateNotSet && !endDateNotSet && _endDate < _startDate);
		}

		/// <summary>
		/// Builds the printer of the report with its data; null for a report that prints nothing.
		/// </summary>
		protected abstract VbecsReportPrinter createReportPrinter();

		/// <summary>
		/// Reads the report's data and prints it. A report with broken rules is refused before
		/// anything is read.
		/// </summary>
		public void GenerateAndPrintReport()
		{
			ThrowIfRulesBroken();
			VbecsReportPrinter printer = createReportPrinter();
			if (printer != null)
				printer.Print();
		}

		/// <summary>
		/// Stores the report with its criteria for the runner, pending.
		/// </summary>
		public void Schedule()
		{
			ThrowIfRulesBroken();
			DataSet parameters = new DataSet("ScheduledReport");
			DataTable criteria = parameters.Tables.Add("ReportParameters");
			DataRow row = criteria.NewRow();
			criteria.Columns.Add("ReportName");
			row["ReportName"] = GetType().FullName;
			foreach (PropertyInfo property in GetCriteriaProperties())
			{
				criteria.Columns.Add(property.Name);
				object value = property.GetValue(this, null);
				if (value != null)
					row[property.Name] = value is DateTime ? XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind) : Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			criteria.Rows.Add(row);

			StringWriter xml = new StringWriter(CultureInfo.InvariantCulture);
			parameters.WriteXml(xml);
			DAL.ScheduledReport.InsertScheduledReport(xml.ToString(), DivisionCode);
		}

		/// <summary>
		/// Sets the criteria from the row of a scheduled report's parameters (text values, as the
		/// XML gives them); criteria the row lacks keep their values.
		/// </summary>
		public void LoadPropertiesFromDataRow(DataRow dtRow)
		{
			foreach (PropertyInfo property in GetCriteriaProperties())
			{
				if (!dtRow.Table.Columns.Contains(property.Name) || dtRow.IsNull(property.Name))
					continue;

				string value = dtRow[property.Name].ToString();
				Type type = property.PropertyType;
				property.SetValue(this,
					type == typeof(DateTime) ? XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind) :
					type.IsEnum ? Enum.Parse(type, value) :
					Convert.ChangeType(value, type, CultureInfo.InvariantCulture), null);
			}
		}

		private PropertyInfo[] GetCriteriaProperties()
		{
			return Array.FindAll(GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance), delegate(PropertyInfo property)
			{
				Type type = property.PropertyType;
				return property.CanRead && property.GetSetMethod() != null && property.DeclaringType != typeof(BaseBusinessObject) &&
					(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal));
			});
		}

		private void ThrowIfRulesBroken()
		{
			if (!IsValid)
				throw new BusinessObjectException(StrRes.SysErrMsg.Common.UnableToGenerateReportBecauseSomeRulesAreBroken(BrokenRulesCount, GetType().Name).ResString);
		}

		/// <summary>
		/// The header of the reports: the division's code and name, who printed it and when (the
		/// division's time).
		/// </summary>
		public static DataSet GetReportHeader(string printedBy)
		{
			DataRow division = DAL.Division.GetDivision(LogonUser.LogonUserDivisionCode);
			DataSet header = new DataSet();
			DataTable table = header.Tables.Add("ReportHeader");
			table.Columns.Add("DivisionCode");
			table.Columns.Add("DivisionName");
			table.Columns.Add("PrintedBy");
			table.Columns.Add("PrintDate", typeof(DateTime));
			table.Rows.Add(division["DivisionCode"], division["DivisionName"], printedBy, VBECSDateTime.GetDivisionCurrentDateTime());
			return header;
		}

		/// <summary>
		/// The footer of the reports, with the report's own text (its criteria).
		/// </summary>
		public static DataSet GetReportFooter(string footerText)
		{
			DataSet footer = new DataSet();
			DataTable table = footer.Tables.Add("ReportFooter");
			table.Columns.Add("FooterText");
			table.Rows.Add(footerText);
			return footer;
		}

		/// <summary>
		/// The scheduled reports in the status (ScheduledReportGuid, ReportParameters, RowVersion).
		/// </summary>
		public static DataTable GetScheduledReports(TaskStatus taskStatus)
		{
			return DAL.ScheduledReport.GetScheduledReports(taskStatus);
		}

		public static DataTable GetScheduledReport(Guid scheduledReportGuid)
		{
			return DAL.ScheduledReport.GetScheduledReport(scheduledReportGuid);
		}

		public static void UpdateScheduledReportStatus(Guid scheduledReportGuid, TaskStatus taskStatus, byte[] rowVersion)
		{
			DAL.ScheduledReport.UpdateScheduledReportStatus(scheduledReportGuid, taskStatus, rowVersion);
		}

		protected override void LoadFromDataRow(DataRow dtRow)
		{
			LoadPropertiesFromDataRow(dtRow);
		}

		public override DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			throw new NotSupportedException();
		}
	}
}
