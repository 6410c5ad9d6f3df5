/*
 * Checks the reports the way the scheduled report runner handles them. A report is created by type
 * name from parameter XML, its criteria are loaded from the resulting row, and validation runs
 * before any database work. Without a reachable database, printing ends in SqlConnectionException
 * and the runner's timer check must not throw, while an unknown printer fails inside
 * System.Drawing.Printing.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Microsoft.Reporting.WinForms;
using NUnit.Framework;
using renrelio.vbecs.Common;
using renrelio.vbecs.ExceptionManagement;
using renrelio.vbecs.reports;

namespace renrelio.vbecs.BOL.Tests
{
	/// <summary>
	/// The reports as the scheduled report runner (VbecsScheduledReportRunner) creates, loads and prints them.
	/// </summary>
	[TestFixture]
	public class ScheduledReportsTest
	{
		/// <summary>
		/// What the runner does with a scheduled report's parameter XML, up to printing.
		/// </summary>
		private static VbecsReport CreateAsTheRunnerDoes(string reportName)
		{
			// ReadXml infers a table from ReportParameters, with one column for each child element
			// holding its text, so every value arrives as a string in the single row.
			string reportXml = "<ScheduledReport><ReportParameters><ReportName>" + reportName + "</ReportName>" +
				"<DivisionCode>589</DivisionCode><StartDate>2026-11-01T00:00:00</StartDate><EndDate>2026-11-30T23:59:00</EndDate>" +
				"<IsMultiDivisional>true</IsMultiDivisional><PrinterName>BLOOD BANK LASER</PrinterName><PrintedBy>AMOSS</PrintedBy>" +
				"</ReportParameters></ScheduledReport>";
			XmlTextReader xtr = new XmlTextReader(new StringReader(reportXml));
			// A null XmlResolver keeps the reader from resolving any external resource while
			// parsing.
			xtr.XmlResolver = null;
			DataSet ds = new DataSet();
			ds.ReadXml(xtr);
			DataRow row = ds.Tables[0].Rows[0];
			// The logon division is taken from the XML before the report is created.
			LogonUser.LogonUserDivisionCode = row["DivisionCode"].ToString();

			// The report type is looked up by full name in the assembly named here; Unwrap turns
			// the returned handle into the object, and a type that is not a VbecsReport fails the
			// cast.
			VbecsReport report = (VbecsReport)Activator.CreateInstance("VBECS.BOL", row["ReportName"].ToString()).Unwrap();
			// The report converts the row's strings into its typed properties, such as the dates
			// and the multi-divisional flag checked below.
			report.LoadPropertiesFromDataRow(row);
			report.IsScheduled = true;
			return report;
		}

		[Test]
		public void EachReportIsCreatedByNameWithItsCriteria()
		{
			foreach (string reportName in new[] { "AuditTrail", "AdministrativeDataReport", "CostAccountingReport", "WorkloadReport", "SupplyInventoryReport" })
			{
				VbecsReport report = CreateAsTheRunnerDoes("renrelio.vbecs.BOL." + reportName);

				Assert.AreEqual(reportName, report.GetType().Name);
				Assert.AreEqual(new DateTime(2026, 11, 1), report.StartDate);
				Assert.AreEqual(new DateTime(2026, 11, 30, 23, 59, 0), report.EndDate);
				Assert.AreEqual("589", report.DivisionCode);
				Assert.IsTrue(report.IsMultiDivisional);
				Assert.AreEqual("BLOOD BANK LASER", report.PrinterName);
				Assert.AreEqual("AMOSS", report.PrintedBy);
				Assert.IsTrue(report.IsValid, reportName);
			}
		}

		[Test]
		public void TheRunnersCheckOutlivesADatabaseItCannotReach()
		{
			VbecsScheduledReportRunner runner = new VbecsScheduledReportRunner();
			// tmrCheck is set to a timer whose callback does nothing and which is never started;
			// TimerElapsed is then called directly with a null state, and the timer is disposed at
			// the end.
			using (Timer idle = new Timer(delegate { }))
			{
				typeof(VbecsScheduledReportRunner).GetField("tmrCheck", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(runner, idle);
				Assert.DoesNotThrow(delegate
				{
					typeof(VbecsScheduledReportRunner).GetMethod("TimerElapsed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(runner, new object[] { null });
				});
			}
		}

		[Test]
		public void ReportCriteriaAreCheckedBeforeTheDatabase()
		{
			// An end date before the start date breaks a rule, so generation throws
			// BusinessObjectException and the broken-rules message names it.
			WorkloadReport reversed = new WorkloadReport(new DateTime(2026, 11, 30), new DateTime(2026, 11, 1));
			Assert.Throws<BusinessObjectException>(delegate { reversed.GenerateAndPrintReport(); });
			StringAssert.Contains("End Date Before Start Date", reversed.GetBrokenRulesMessage("ProlongedTransfusionReport"));

			// A report with no dates cannot be scheduled; once both dates are set it is valid.
			AuditTrail undated = new AuditTrail();
			Assert.Throws<BusinessObjectException>(delegate { undated.Schedule(); });
			undated.StartDate = new DateTime(2026, 11, 1);
			undated.EndDate = new DateTime(2026, 11, 2);
			Assert.IsTrue(undated.IsValid);
		}

		[Test]
		public void PrintingReadsTheReportDataFirst()
		{
			VbecsReport report = CreateAsTheRunnerDoes("renrelio.vbecs.BOL.WorkloadReport");
			// Report data is read before printing, so without a database the error is the SQL
			// connection exception, not a printer error.
			Assert.Throws<SqlConnectionException>(delegate { report.GenerateAndPrintReport(); });
		}

		[Test]
		public void AnAbsentPrinterEndsInTheFrameworksPrinterError()
		{
			// Windows throws InvalidPrinterException; Mono fails inside its printing services.
			Exception xcp = Assert.Catch(delegate { new VbecsReportPrinter("NO SUCH PRINTER", true, new LocalReport()).Print(); });
			// The type name and the stack trace are joined, so the check passes whether the
			// exception type or only a frame belongs to System.Drawing.Printing.
			StringAssert.Contains("System.Drawing.Printing", xcp.GetType().FullName + xcp.StackTrace);
		}
	}
}
