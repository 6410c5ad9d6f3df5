using System;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace renrelio.vbecs.GUI
{
	/// <summary>
	/// Base of the report preview screens: a report shows its criteria and the data its layout
	/// is bound to (the report engine here renders no layout).
	/// </summary>
	public class FrmBaseSinglePageReport : VbecsBaseForm
	{
		private readonly Label _criteria = new Label();
		private readonly DataGridView _data = new DataGridView();

		public FrmBaseSinglePageReport()
		{
			_criteria.Dock = DockStyle.Top;
			_criteria.Height = 24;
			_data.Dock = DockStyle.Fill;
			_data.ReadOnly = true;
			_data.AllowUserToAddRows = false;
			Controls.Add(_data);
			Controls.Add(_criteria);
			// Docked after the logo band, so the criteria show below it.
			_criteria.BringToFront();
			_data.BringToFront();
		}

		/// <summary>
		/// The report with its data; a screen gives its own.
		/// </summary>
		protected virtual ReportClass GetCrystalReportWithDataLoaded()
		{
			return null;
		}

		/// <summary>
		/// The report's criteria as text.
		/// </summary>
		protected virtual String ReportCriteriaText
		{
			get { return string.Empty; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ReportClass report = GetCrystalReportWithDataLoaded();
			_criteria.Text = ReportCriteriaText;
			if (report != null)
				_data.DataSource = report.DataSource as DataTable;
		}
	}
}
