/*
 * Shows or schedules the prolonged transfusion time Crystal report. DisplayReport opens a criteria
 * dialog and, on OK, either validates and schedules the report or creates this form, stores the
 * criteria's report object in _reportData and shows the form modally. Both overrides read
 * _reportData, which only DisplayReport sets, so it must be assigned before the form is shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using renrelio.vbecs.BOL;
using static renrelio.vbecs.Common.StrRes;
using renrelio.vbecs.reports.ProlongedTransfusionTime;



namespace renrelio.vbecs.GUI
{
    /// <summary>
    /// Prolonged transfusion report.
    /// </summary>
    public class FrmProlongedTransfusionReport : FrmBaseSinglePageReport
    {
        /// <summary>
        /// Null for a form built with the constructor alone; the overrides dereference it without a
        /// check.
        /// </summary>
        private ProlongedTransfusionReport _reportData;

        #region Construction and Destruction
        public FrmProlongedTransfusionReport()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

            #region VISTA HELP
            // The help file path is built from the process's current working directory, not from
            // the executable's folder.
            this.hlpHelp.HelpNamespace = Environment.CurrentDirectory + "\\VBECS.chm";
            this.hlphelpChm.HelpNamespace = Environment.CurrentDirectory + "\\VBECS.chm";
            SetThisHelpFile(this, HelpFiles.UC105.FrmProlongedTransfusionReport());
            #endregion VISTAHELP
        }

        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // vbecsLogo1
            // 
            this.vbecsLogo1.Name = "vbecsLogo1";
            this.vbecsLogo1.Title = "Prolonged Transfusion Time Report";
            // 
            // lblRequiredField
            // 
            this.lblRequiredField.Name = "lblRequiredField";
            // 
            // FrmProlongedTransfusionReport
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(642, 473);
            hlphelpChm.SetHelpKeyword(this, "Prolonged_Transfusion_Time_Report.htm");
            hlphelpChm.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "FrmProlongedTransfusionReport";
            this.RequiredFieldsLabel = true;
            hlphelpChm.SetShowHelp(this, true);
            this.ResumeLayout(false);

        }
        #endregion Construction and Destruction

        /// <summary>
        /// Start the report.
        /// </summary>
        /// <param name="mdiParentForm"></param>
        public static void DisplayReport(Form mdiParentForm)
        {
            // Gather the report criteria.
            DlgProlongedTransfusionReportCriteria criteria = new DlgProlongedTransfusionReportCriteria();
            // Any result other than OK, including closing the dialog, ends without a report.
            if (criteria.ShowDialog(mdiParentForm) != DialogResult.OK)
            {
                // The user cancelled, just exit.
                return;
            }

            // Start the form.
            if (criteria.ProlongedTransfusionReport.IsScheduled)
            {
                // Schedule Crystal report generation.
                if (!criteria.ProlongedTransfusionReport.IsValid)
                {
                    // A scheduled report is validated first; if rules are broken, an exception
                    // with their count and the report type name is raised instead of scheduling.
                    throw new BusinessObjectException(SysErrMsg.Common.UnableToGenerateReportBecauseSomeRulesAreBroken(
                        criteria.ProlongedTransfusionReport.BrokenRulesCount, criteria.ProlongedTransfusionReport.GetType().Name).ResString);
                }
                criteria.ProlongedTransfusionReport.Schedule();
            }
            else
            {
                // Present Crystal report.
                FrmProlongedTransfusionReport frm = new FrmProlongedTransfusionReport();
                // This must happen before ShowDialog so the overrides have a report object to
                // read.
                frm._reportData = criteria.ProlongedTransfusionReport;
                frm.ShowDialog(mdiParentForm);
            }
        }

        /// <summary>
        /// Load our data into the report and return it..
        /// </summary>
        /// <returns></returns>
        protected override ReportClass GetCrystalReportWithDataLoaded()
        {
            ProlongedTransfusionTime report = new ProlongedTransfusionTime();
            // The report object's GetReportData result is bound as the Crystal data source.
            report.SetDataSource(_reportData.GetReportData());
            return report;
        }

        /// <summary>
        /// Return the report criteria information
        /// </summary>
        protected override String ReportCriteriaText
        {
            // The criteria text comes from the same report object that supplies the data.
            get { return this._reportData.GetReportCriteriaText(); }
        }
    }
}
