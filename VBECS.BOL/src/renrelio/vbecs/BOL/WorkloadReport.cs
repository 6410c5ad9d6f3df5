/*
 * Builds and prints the division workload report for a date range. GetDivisionWorkloadReport
 * fetches raw workload rows and folds rows that share process name, workload code and division
 * into one row per sign of WeightMultiplier, summing the multipliers. createReportPrinter runs
 * that merge and wraps the result, with header and footer data, as named report data sources. It
 * then loads the report definition embedded in Reports.dll and hands the local report to a
 * VbecsReportPrinter. StartDate, EndDate, DivisionCode, PrintedBy and PrinterName are inherited
 * members read while the report is built.
 */
using System;
using System.Data;
using System.Reflection;
using Microsoft.Reporting.WinForms;
using renrelio.vbecs.DAL;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Division Workload Report
	/// </summary>
	public class WorkloadReport: VbecsReport
	{
		//=====================================================================
		//METHOD:     CTOR
		//PURPOSE:    Constructor for the class.
        //----------------------------------------------------------------------
		public WorkloadReport( DateTime startDate, DateTime endDate)
        {
            SetInitialBrokenRules("ProlongedTransfusionReport", "BaseRuleSet");
            StartDate = startDate;
            EndDate = endDate;
            // Single-division by default; createReportPrinter passes the negation of this flag as
            // singleDivision.
            IsMultiDivisional = false;
        }


        /// <summary>
        /// Does not assign StartDate or EndDate; callers set them before the report is built.
        /// </summary>
        public WorkloadReport()
        {
            SetInitialBrokenRules("ProlongedTransfusionReport", "BaseRuleSet");
            IsMultiDivisional = false;
        }

		//=====================================================================
		//METHOD:   GetDivisionWorkloadReport 
		//PURPOSE:  Gets the Division Workload Report.
		//----------------------------------------------------------------------
		public DataTable GetDivisionWorkloadReport(bool singleDivision)
		{
            // Fetches the raw rows for the period and division, then merges them into a clone that
            // has the same columns but no rows. For example, three rows for one process, workload
            // code and division with multipliers 2, 3 and -1 come out as two rows, one holding 5
            // and one holding -1.
            DataTable unModifiedDivisionWorkloadReport = DAL.WorkloadEvent.GetDivisionWorkloadReport(singleDivision, StartDate, EndDate, DivisionCode);
            DataSet outputDataSet = new DataSet();
            DataTable modifiedWorkloadReport = unModifiedDivisionWorkloadReport.Clone();

            outputDataSet.Tables.Add(modifiedWorkloadReport);
            
            //Copy the records from the unModifiedDivisionWorkloadReport to modifiedWorkloadReport, adding up the WeightMultipliers as necessary
            for (int i = 0; i < unModifiedDivisionWorkloadReport.Rows.Count; i++)
            {
                //WeightMultipliers that are positive need an additional filter
                //Not allowing positive WeightMultipliers to be added to any negative ones
                DataRow[] targetPositiveRow = modifiedWorkloadReport.Select("VbecsProcessName = '" + unModifiedDivisionWorkloadReport.Rows[i]["VbecsProcessName"].ToString().Replace("'", "''") +
                    "' AND WorkloadCode = '" + unModifiedDivisionWorkloadReport.Rows[i]["WorkloadCode"].ToString().Replace("'", "''") + "' AND DivisionCode = '" + unModifiedDivisionWorkloadReport.Rows[i]["DivisionCode"].ToString().Replace("'", "''") + "' AND WeightMultiplier >= 0");
                // Single quotes are doubled so that values containing an apostrophe stay valid
                // inside the Select filter literals. The two lookups split merged rows by sign so
                // positive and negative multipliers are never summed together.
                DataRow[] targetNegativeRow = modifiedWorkloadReport.Select("VbecsProcessName = '" + unModifiedDivisionWorkloadReport.Rows[i]["VbecsProcessName"].ToString().Replace("'", "''") +
                    "' AND WorkloadCode = '" + unModifiedDivisionWorkloadReport.Rows[i]["WorkloadCode"].ToString().Replace("'", "''") + "' AND DivisionCode = '" + unModifiedDivisionWorkloadReport.Rows[i]["DivisionCode"].ToString().Replace("'", "''") + "' AND WeightMultiplier < 0");
                
                // Zero counts as non-negative and joins the positive total.
                if (Convert.ToInt16(unModifiedDivisionWorkloadReport.Rows[i]["WeightMultiplier"]) >= 0)
                {
                    if (targetPositiveRow.Length != 0)
                    {
                        // Only the first match is updated. Rows are added only when no match
                        // exists, so each key and sign has at most one row.
                        if (targetPositiveRow[0].IsNull("WeightMultiplier"))
                            targetPositiveRow[0]["WeightMultiplier"] = Convert.ToInt16(unModifiedDivisionWorkloadReport.Rows[i]["WeightMultiplier"]);
                        else
                            targetPositiveRow[0]["WeightMultiplier"] = Convert.ToInt16(targetPositiveRow[0]["WeightMultiplier"]) + Convert.ToInt16(unModifiedDivisionWorkloadReport.Rows[i]["WeightMultiplier"]);
                    }
                    else
                        modifiedWorkloadReport.Rows.Add(unModifiedDivisionWorkloadReport.Rows[i].ItemArray);
                }
                // Applies the same merge to negative multipliers, using the negative-only lookup.
                if (Convert.ToInt16(unModifiedDivisionWorkloadReport.Rows[i]["WeightMultiplier"]) < 0)
                {
                    if (targetNegativeRow.Length != 0)
                    {
                        if (targetNegativeRow[0].IsNull("WeightMultiplier"))
                            targetNegativeRow[0]["WeightMultiplier"] = Convert.ToInt16(unModifiedDivisionWorkloadReport.Rows[i]["WeightMultiplier"]);
                        else
                            targetNegativeRow[0]["WeightMultiplier"] = Convert.ToInt16(targetNegativeRow[0]["WeightMultiplier"]) + Convert.ToInt16(unModifiedDivisionWorkloadReport.Rows[i]["WeightMultiplier"]);
                    }
                    else
                        modifiedWorkloadReport.Rows.Add(unModifiedDivisionWorkloadReport.Rows[i].ItemArray);
                }
            }
 
            // Row order follows the first occurrence of each key and sign in the source rows. The
            // other columns come from that first source row.
            return modifiedWorkloadReport;
           
		}
        /// <summary>
        /// Each call reruns the database query and merge, since nothing here caches the table.
        /// </summary>
        protected override VbecsReportPrinter createReportPrinter()
        {
            // IsMultiDivisional is inverted because the data call takes a single-division flag.
            DataTable divisonWorkloadDataSet = GetDivisionWorkloadReport(!IsMultiDivisional);

            // Resolves PrintedBy to a user so the header can show that user's name.
            VbecsUser user = new VbecsUser(PrintedBy);

            // Footer text in the form "Date Range: start - end", with both dates in the shared
            // VBECS date format.
            string dateRange = "Date Range: ";
            dateRange += VBECSDateTime.FormatDateString(StartDate);
            dateRange += " - ";
            dateRange += VBECSDateTime.FormatDateString(EndDate);

            DataSet reportHeader = VbecsReport.GetReportHeader(user.UserName);
            DataSet reportFooter = VbecsReport.GetReportFooter(dateRange);

            //Add the table containing the division workload values.
            ReportDataSource reportDataSourceWorkloadReport = new ReportDataSource();
            reportDataSourceWorkloadReport.Name = "DivisionWorkloadDataSet";
            reportDataSourceWorkloadReport.Value = divisonWorkloadDataSet;

            //Add Report Header Settings.
            ReportDataSource reportDataSourceHeader = new ReportDataSource();
            // If the header or footer data has no tables, its data source is still added below,
            // but with no name or value.
            if (reportHeader.Tables.Count > 0)
            {
                reportDataSourceHeader.Name = "ReportHeaderDataSet";
                reportDataSourceHeader.Value = reportHeader.Tables[0];
            }
            //Add Corporate footer Settings.
            ReportDataSource reportDataSourceFooter = new ReportDataSource();
            if (reportFooter.Tables.Count > 0)
            {
                reportDataSourceFooter.Name = "ReportFooterDataSet";
                reportDataSourceFooter.Value = reportFooter.Tables[0];
            }

            //The Report as defined in the Reports DLL.
            Assembly assembly = System.Reflection.Assembly.LoadFrom(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Reports.dll");

            // Reports.dll is loaded from the folder of the executing assembly, and the definition
            // is read from its embedded resource by full name.
            System.IO.Stream streamWorkloadReportDefinition = assembly.GetManifestResourceStream("renrelio.vbecs.reports.DivisionWorkloadReport.DivisionWorkloadReport.rdlc");
            LocalReport localReport = new LocalReport();

            // These names must match the data set names inside the report definition for the
            // report to bind its data.
            localReport.DataSources.Add(reportDataSourceHeader);
            localReport.DataSources.Add(reportDataSourceFooter);
            localReport.DataSources.Add(reportDataSourceWorkloadReport);

            localReport.LoadReportDefinition(streamWorkloadReportDefinition);

            return new VbecsReportPrinter(PrinterName, false, localReport);
        }
    }
}
