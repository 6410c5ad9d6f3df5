using System;
using System.ServiceProcess;
using System.Threading;
using renrelio.vbecs.Common;
using System.Data;
using renrelio.vbecs.ExceptionManagement;
using renrelio.vbecs.BOL;
using System.Xml;
using System.IO;

namespace renrelio.vbecs.reports
{
    /// <summary>
    /// Windows service that polls the database every REPORT_RUNNER_TIMER_INTERVAL ms for pending
    /// scheduled reports and prints each one.
    /// </summary>
    public class VbecsScheduledReportRunner : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// Interval in ms in which the report server should check for scheduled reports
        /// </summary>
        private const int REPORT_RUNNER_TIMER_INTERVAL = 15000; //every 15 seconds

       #region Variable Declaration

        private System.Threading.Timer tmrCheck;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors
        public VbecsScheduledReportRunner()
        {
            // This call is required by the Designer.
            InitializeComponent();
        }

        #endregion


        // The main entry point for the process
        static void Main()
        {
            System.ServiceProcess.ServiceBase[] ServicesToRun;
            ServicesToRun = new System.ServiceProcess.ServiceBase[] { new VbecsScheduledReportRunner() };

            System.ServiceProcess.ServiceBase.Run(ServicesToRun);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // VbecsScheduledReportRunner
            // 
            this.ServiceName = "VBECS Scheduled Report Runner";
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Service Event handlers

        /// <summary>
        /// Executes on service start
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            //Start the Timer to repeat checking for reports to process
            TimerCallback callback = new TimerCallback(TimerElapsed);
            // A due time of 0 runs the first check as soon as the service starts. After that,
            // TimerElapsed re-arms the timer itself.
            tmrCheck = new System.Threading.Timer(callback, null, 0, REPORT_RUNNER_TIMER_INTERVAL);
        }

        /// <summary>
        /// Executes on service stop
        /// </summary>
        protected override void OnStop()
        {
            //Stop the Timer
            tmrCheck.Change(Timeout.Infinite, Timeout.Infinite);
            // The timer is disabled before it is disposed, so no new callback is queued during
            // shutdown.
            tmrCheck.Dispose();
        }

        /// <summary>
        /// This Executes when the timer goes off
        /// </summary>
        /// <param name="target"></param>
        private void TimerElapsed(Object target)
        {
            // Disable the timer while reports run. A report can take longer than 15 seconds, and
            // without this a second pool-thread callback could start PrintPendingReports on the
            // same pending rows.
            tmrCheck.Change(Timeout.Infinite, Timeout.Infinite);

            try
            {
                PrintPendingReports();
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
            }
            finally
            {
                //Always restart the timer
                tmrCheck.Change(REPORT_RUNNER_TIMER_INTERVAL, REPORT_RUNNER_TIMER_INTERVAL);
            }
        }

        #endregion

        #region Core Methods

        /// <summary>
        /// This function retrieves any reports that are pending run, runs them and sets their status accordingly
        /// </summary>
        private void PrintPendingReports()
        {
            //Get all reports that are pending
            DataTable scheduledReports = VbecsReport.GetScheduledReports(TaskStatus.Pending);

            //Run each report
            foreach (DataRow dr in scheduledReports.Rows)
            {
                // Each report has its own try, so one failing report is published and the loop
                // moves on to the next. The RowVersion from the pending query goes with the status
                // update so the database can match the row that was read.
                bool statusRunning = false;
                try
                {
                    //Set status to running
                    VbecsReport.UpdateScheduledReportStatus(
                        (Guid)dr["ScheduledReportGuid"],
                         TaskStatus.Running,
                         (byte[])dr["RowVersion"]
                        );
                    statusRunning = true;

                    //Get report XML
                    string reportXML = dr["ReportParameters"].ToString();

                    //Create dataset object
                    XmlTextReader xtr = new XmlTextReader(new StringReader(reportXML));
                    // With no resolver, DTDs or entities named in the stored parameter XML are not
                    // fetched.
                    xtr.XmlResolver = null;
                    DataSet ds = new DataSet();
                    ds.ReadXml(xtr);
                    // Only the first row of the first table is used. Empty or malformed XML throws
                    // here and is caught below. The report class is then created by name from
                    // VBECS.BOL, so ReportName must be a type name in that assembly deriving from
                    // VbecsReport.
                    DataRow row = ds.Tables[0].Rows[0];

                    //Get report information from table
                    string reportName = row["ReportName"].ToString();
                    //Set the divisioncode the report will use
                    LogonUser.LogonUserDivisionCode = row["DivisionCode"].ToString();

                    //Refelection instance. Instead of using a giant switch, we use reflection to call the right report.
                    //The class instantiated must be in the BOL (same as other reports)
                    VbecsReport report = (VbecsReport) Activator.CreateInstance("VBECS.BOL", reportName).Unwrap();

                    //Set all properties and display criteria correctly
                    report.LoadPropertiesFromDataRow(row);
                    // Set after LoadPropertiesFromDataRow, so the loaded properties cannot change
                    // it.
                    report.IsScheduled = true;

                    //Generate the report
                    report.GenerateAndPrintReport();

                    //re-Get row version (the report can take a long time)
                    DataTable refreshed = VbecsReport.GetScheduledReport((Guid)dr["ScheduledReportGuid"]);

                    //Set status back to scheduled
                    VbecsReport.UpdateScheduledReportStatus(
                        (Guid)dr["ScheduledReportGuid"],
                         TaskStatus.Scheduled,
                         (byte[])refreshed.Rows[0]["RowVersion"]
                        );
                }
                catch (Exception ex)
                {
                    //Publish the exception and set the status back to scheduled
                    ExceptionManager.Publish(ex);
                    if (statusRunning)
                    {
                        try
                        {
                            DataTable current = VbecsReport.GetScheduledReport((Guid)dr["ScheduledReportGuid"]);
                            VbecsReport.UpdateScheduledReportStatus(
                                (Guid)dr["ScheduledReportGuid"],
                                 TaskStatus.Scheduled,
                                 (byte[])current.Rows[0]["RowVersion"]
                                );
                        }
                        catch (Exception resetEx)
                        {
                            ExceptionManager.Publish(resetEx);
                        }
                    }
                }
            }

        }
        #endregion
    }
}
