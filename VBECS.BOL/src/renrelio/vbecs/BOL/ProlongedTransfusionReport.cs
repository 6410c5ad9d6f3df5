/*
 * Prints the prolonged transfusion time report through the VbecsReport base. The constructor loads
 * the form's rules, and GetReportData reads the transfusions for the base's dates, division and
 * multi-division flag. The base calls createReportPrinter only after its rules pass, and that
 * method binds the data, the shared header and the criteria footer into a local report.
 */
using System.Data;
using System.IO;
using System.Reflection;
using Microsoft.Reporting.WinForms;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The prolonged transfusion time report: the transfusions between the dates that took
	/// longer than a transfusion should.
	/// </summary>
	public class ProlongedTransfusionReport : VbecsReport
	{
		public ProlongedTransfusionReport()
		{
			// The base override re-checks the date rules after the set is loaded, so a new report
			// starts with both dates marked as not set.
			SetInitialBrokenRules("ProlongedTransfusionReport", "BaseRuleSet");
		}

		public DataTable GetReportData()
		{
			return DAL.PatientTransfusion.GetProlongedTransfusions(StartDate, EndDate, IsMultiDivisional, DivisionCode);
		}

		/// <summary>
		/// The criteria as the report shows them: its date range.
		/// </summary>
		public string GetReportCriteriaText()
		{
			return "Date Range: " + VBECSDateTime.FormatDateString(StartDate) + " - " + VBECSDateTime.FormatDateString(EndDate);
		}

		protected override VbecsReportPrinter createReportPrinter()
		{
			ReportDataSource data = new ReportDataSource();
			data.Name = "ProlongedTransfusionTimeDataSet";
			data.Value = GetReportData();
			ReportDataSource header = new ReportDataSource();
			header.Name = "ReportHeaderDataSet";
			// PrintedBy holds a login id, and the header shows the user name that VbecsUser gives
			// for it.
			header.Value = GetReportHeader(new VbecsUser(PrintedBy).UserName).Tables[0];
			ReportDataSource footer = new ReportDataSource();
			footer.Name = "ReportFooterDataSet";
			footer.Value = GetReportFooter(GetReportCriteriaText()).Tables[0];

			// The report definition is a resource embedded in Reports.dll, which is loaded from
			// the same folder as this assembly.
			Assembly reports = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Reports.dll"));
			LocalReport report = new LocalReport();
			report.DataSources.Add(header);
			report.DataSources.Add(footer);
			report.DataSources.Add(data);
			report.LoadReportDefinition(reports.GetManifestResourceStream("renrelio.vbecs.reports.ProlongedTransfusionTime.ProlongedTransfusionTime.rdlc"));
			return new VbecsReportPrinter(PrinterName, true, report);
		}
	}
}
