/*
 * Collects the criteria for a ProlongedTransfusionReport, with the dates defaulting to the week up
 * to today. On OK the dialog copies the dates, the division scope, the preview-or-schedule choice
 * and the printer name into the report. It then shows the report's broken-rules message on the end
 * date picker, and it closes only when the report is valid.
 */
using System;
using System.Windows.Forms;
using renrelio.vbecs.BOL;
using renrelio.vbecs.GUI.controls;

namespace renrelio.vbecs.GUI
{
	/// <summary>
	/// The criteria of the prolonged transfusion time report: its dates, and whether it is
	/// previewed now or printed later by the scheduled report runner on a printer. OK keeps
	/// the criteria in ProlongedTransfusionReport; criteria that break the report's rules are
	/// refused with the rules' texts.
	/// </summary>
	public class DlgProlongedTransfusionReportCriteria : VbecsBaseForm
	{
		private DateTimePicker dtpStartDate;
		private DateTimePicker dtpEndDate;
		private CheckBox chkMultiDivisional;
		private RadioButton rdoPreview;
		private RadioButton rdoSchedule;
		private TextBox txtPrinterName;
		private VbecsButton btnOK;
		private Button btnCancel;

		public DlgProlongedTransfusionReportCriteria()
		{
			InitializeComponent();
			SetThisHelpFile(this, Common.StrRes.HelpFiles.UC105.DlgProlongedTransfusionReportCriteria());
			ProlongedTransfusionReport = new ProlongedTransfusionReport();
			dtpEndDate.Value = DateTime.Today;
			// The start is seven days before the end, so the default range covers the last week
			// and today.
			dtpStartDate.Value = DateTime.Today.AddDays(-7);
		}

		/// <summary>
		/// The report with the criteria chosen.
		/// </summary>
		public ProlongedTransfusionReport ProlongedTransfusionReport { get; private set; }

		private void InitializeComponent()
		{
			dtpStartDate = new DateTimePicker();
			dtpEndDate = new DateTimePicker();
			chkMultiDivisional = new CheckBox();
			rdoPreview = new RadioButton();
			rdoSchedule = new RadioButton();
			txtPrinterName = new TextBox();
			btnOK = new VbecsButton();
			btnCancel = new Button();
			SuspendLayout();
			vbecsLogo1.Title = "Prolonged Transfusion Time Report";
			Label lblStart = new Label { Text = "Start Date*", Location = new System.Drawing.Point(12, 44), AutoSize = true };
			Label lblEnd = new Label { Text = "End Date*", Location = new System.Drawing.Point(12, 72), AutoSize = true };
			dtpStartDate.Name = "dtpStartDate";
			dtpStartDate.Format = DateTimePickerFormat.Custom;
			dtpStartDate.CustomFormat = Common.VBECSDateTime.DateFormat;
			dtpStartDate.SetBounds(100, 40, 120, 20);
			dtpEndDate.Name = "dtpEndDate";
			dtpEndDate.Format = DateTimePickerFormat.Custom;
			dtpEndDate.CustomFormat = Common.VBECSDateTime.DateFormat;
			dtpEndDate.SetBounds(100, 68, 120, 20);
			chkMultiDivisional.Text = "All divisions";
			chkMultiDivisional.SetBounds(240, 40, 140, 20);
			rdoPreview.Text = "Print preview now";
			rdoPreview.Checked = true;
			rdoPreview.SetBounds(12, 100, 160, 20);
			rdoSchedule.Text = "Print later on printer";
			rdoSchedule.SetBounds(12, 124, 160, 20);
			rdoSchedule.CheckedChanged += delegate { txtPrinterName.Enabled = rdoSchedule.Checked; };
			txtPrinterName.Name = "txtPrinterName";
			txtPrinterName.Enabled = false;
			txtPrinterName.SetBounds(180, 124, 200, 20);
			btnOK.Name = "btnOK";
			btnOK.Text = "&OK";
			btnOK.SetBounds(224, 160, 75, 23);
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.Text = "&Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(305, 160, 75, 23);
			Controls.AddRange(new Control[] { lblStart, lblEnd, dtpStartDate, dtpEndDate, chkMultiDivisional, rdoPreview, rdoSchedule, txtPrinterName, btnOK, btnCancel });
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(392, 210);
			Name = "DlgProlongedTransfusionReportCriteria";
			Text = "VBECS - Prolonged Transfusion Time Report";
			ResumeLayout(false);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			ProlongedTransfusionReport.StartDate = dtpStartDate.Value.Date;
			// The end moves to the last second of the chosen day, so the whole of that day is in
			// range; picking a day gives that day at 23:59:59.
			ProlongedTransfusionReport.EndDate = dtpEndDate.Value.Date.AddDays(1).AddSeconds(-1);
			ProlongedTransfusionReport.IsMultiDivisional = chkMultiDivisional.Checked;
			ProlongedTransfusionReport.IsScheduled = rdoSchedule.Checked;
			// A printer name is kept only for a scheduled run; a preview stores null.
			ProlongedTransfusionReport.PrinterName = rdoSchedule.Checked ? txtPrinterName.Text.Trim() : null;

			// The rules are read after every property is set, so each rule sees the whole
			// criteria. Whichever rule breaks, its text is shown at the end date picker.
			errError.SetVbecsError(dtpEndDate, ProlongedTransfusionReport.GetBrokenRulesMessage(Name).Trim());
			// Setting DialogResult closes the modal dialog; while any rule is broken it stays open
			// for correction.
			if (ProlongedTransfusionReport.IsValid)
				DialogResult = DialogResult.OK;
		}
	}
}
