using System.Drawing;
using System.Windows.Forms;
using renrelio.vbecs.GUI.controls;

namespace renrelio.vbecs.GUI
{
	public partial class DlgMaintainDivision
	{
		private TabControl tabOptions;
		private TabPage pageDivision;
		private TabPage pageLoginMessage;
		private TabPage pageOrderAlerts;
		private TabPage pageTesting;
		private TabPage tabProductMods;
		private Label lblDivision;
		private TextBox txtMedicalDirector;
		private NumericUpDown updLockTimeout;
		private TextBox txtLoginMessage;
		private CheckBox chkIconAlerts;
		private Panel pnlIconAlerts;
		private NumericUpDown updRefreshRate;
		private Label lblSeconds;
		private RadioButton rdoIconAllOrders;
		private RadioButton rdoIconDeadline;
		private NumericUpDown updIconOrdersNeeded;
		private Label lblIconHours;
		private CheckBox chkPrinterAlerts;
		private Panel pnlPrinterAlerts;
		private TextBox txtAlertPrinter;
		private RadioButton rdoPrinterAllOrders;
		private RadioButton rdoPrinterDeadline;
		private NumericUpDown updPrinterOrdersNeeded;
		private Label lblPrinterHours;
		private RadioButton rdoAllPhases;
		private RadioButton rdoAHGOnly;
		private ListView lvProductMods;
		private VbecsButton btnOK;
		private Button btnCancel;

		private void InitializeComponent()
		{
			tabOptions = new TabControl();
			pageDivision = new TabPage("Division");
			pageLoginMessage = new TabPage("Login Message");
			pageOrderAlerts = new TabPage("Order Alerts");
			pageTesting = new TabPage("Testing");
			tabProductMods = new TabPage("Product Modifications");
			btnOK = new VbecsButton();
			btnCancel = new Button();
			SuspendLayout();
			vbecsLogo1.Title = "Maintain Division";

			lblDivision = AddLabel(pageDivision, string.Empty, 12, 12, 400);
			AddLabel(pageDivision, "Medical Director", 12, 44, 110);
			txtMedicalDirector = new TextBox { Name = "txtMedicalDirector", MaxLength = 50 };
			txtMedicalDirector.SetBounds(130, 40, 250, 20);
			txtMedicalDirector.TextChanged += delegate { if (!_loadingDetails) { _division.MedicalDirectorName = txtMedicalDirector.Text; SetOkButton(); } };
			AddLabel(pageDivision, "Lock timeout (minutes)", 12, 74, 130);
			updLockTimeout = AddUpDown(pageDivision, "updLockTimeout", 150, 70, 0, 99);
			updLockTimeout.Leave += new System.EventHandler(updLockTimeout_Leave);
			pageDivision.Controls.Add(txtMedicalDirector);

			txtLoginMessage = new TextBox { Name = "txtLoginMessage", Multiline = true, Dock = DockStyle.Fill, MaxLength = 2000 };
			txtLoginMessage.TextChanged += delegate { if (!_loadingDetails) { _division.LoginMessageText = txtLoginMessage.Text; SetOkButton(); } };
			pageLoginMessage.Controls.Add(txtLoginMessage);

			chkIconAlerts = new CheckBox { Name = "chkIconAlerts", Text = "Icon alerts" };
			chkIconAlerts.SetBounds(12, 8, 200, 20);
			pnlIconAlerts = new Panel { Name = "pnlIconAlerts" };
			pnlIconAlerts.SetBounds(12, 30, 440, 80);
			AddLabel(pnlIconAlerts, "Refresh every", 0, 4, 90);
			updRefreshRate = AddUpDown(pnlIconAlerts, "updRefreshRate", 96, 0, 0, 9999);
			lblSeconds = AddLabel(pnlIconAlerts, "seconds", 166, 4, 60);
			rdoIconAllOrders = AddRadio(pnlIconAlerts, "All orders", 0, 30);
			rdoIconDeadline = AddRadio(pnlIconAlerts, "Orders needed within", 0, 54);
			updIconOrdersNeeded = AddUpDown(pnlIconAlerts, "updIconOrdersNeeded", 150, 52, 0, 999);
			lblIconHours = AddLabel(pnlIconAlerts, "hours", 220, 56, 50);
			chkPrinterAlerts = new CheckBox { Name = "chkPrinterAlerts", Text = "Printer alerts" };
			chkPrinterAlerts.SetBounds(12, 118, 200, 20);
			pnlPrinterAlerts = new Panel { Name = "pnlPrinterAlerts" };
			pnlPrinterAlerts.SetBounds(12, 140, 440, 80);
			AddLabel(pnlPrinterAlerts, "Printer", 0, 4, 90);
			txtAlertPrinter = new TextBox { Name = "txtAlertPrinter" };
			txtAlertPrinter.SetBounds(96, 0, 200, 20);
			pnlPrinterAlerts.Controls.Add(txtAlertPrinter);
			rdoPrinterAllOrders = AddRadio(pnlPrinterAlerts, "All orders", 0, 30);
			rdoPrinterDeadline = AddRadio(pnlPrinterAlerts, "Orders needed within", 0, 54);
			updPrinterOrdersNeeded = AddUpDown(pnlPrinterAlerts, "updPrinterOrdersNeeded", 150, 52, 0, 999);
			lblPrinterHours = AddLabel(pnlPrinterAlerts, "hours", 220, 56, 50);
			pageOrderAlerts.Controls.AddRange(new Control[] { chkIconAlerts, pnlIconAlerts, chkPrinterAlerts, pnlPrinterAlerts });

			updRefreshRate.Leave += new System.EventHandler(updRefreshRate_Leave);
			updIconOrdersNeeded.ValueChanged += new System.EventHandler(updIconOrdersNeeded_ValueChanged);
			updIconOrdersNeeded.Leave += new System.EventHandler(updIconOrdersNeeded_Leave);
			updPrinterOrdersNeeded.Leave += new System.EventHandler(updPrinterOrdersNeeded_Leave);
			pnlIconAlerts.EnabledChanged += new System.EventHandler(pnlIconAlerts_EnabledChanged);
			pnlPrinterAlerts.EnabledChanged += new System.EventHandler(pnlPrinterAlerts_EnabledChanged);
			chkIconAlerts.CheckedChanged += new System.EventHandler(AlertSettings_Changed);
			chkPrinterAlerts.CheckedChanged += new System.EventHandler(AlertSettings_Changed);
			rdoIconDeadline.CheckedChanged += new System.EventHandler(AlertSettings_Changed);
			rdoPrinterDeadline.CheckedChanged += new System.EventHandler(AlertSettings_Changed);
			txtAlertPrinter.TextChanged += new System.EventHandler(AlertSettings_Changed);
			// The handlers above that change the division leave OK as it was; it is set again after
			// each of them.
			updRefreshRate.Leave += delegate { SetOkButton(); };
			updIconOrdersNeeded.Leave += delegate { SetOkButton(); };
			updIconOrdersNeeded.ValueChanged += delegate { SetOkButton(); };
			pnlIconAlerts.EnabledChanged += delegate { SetOkButton(); };
			pnlPrinterAlerts.EnabledChanged += delegate { SetOkButton(); };

			rdoAllPhases = AddRadio(pageTesting, "All phases (IS, RT, 37C, AHG)", 12, 16);
			rdoAHGOnly = AddRadio(pageTesting, "AHG only", 12, 44);
			rdoAllPhases.Width = rdoAHGOnly.Width = 300;
			rdoAllPhases.CheckedChanged += new System.EventHandler(rdoAllPhases_CheckedChanged);
			rdoAHGOnly.CheckedChanged += new System.EventHandler(rdoAHGOnly_CheckedChanged);
			rdoAllPhases.CheckedChanged += delegate { SetOkButton(); };
			rdoAHGOnly.CheckedChanged += delegate { SetOkButton(); };

			lvProductMods = new ListView { Name = "lvProductMods", View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true };
			lvProductMods.Columns.Add("Modification", 200);
			lvProductMods.Columns.Add("Cost", 100);
			tabProductMods.Controls.Add(lvProductMods);

			tabOptions.Name = "tabOptions";
			tabOptions.TabPages.AddRange(new TabPage[] { pageDivision, pageLoginMessage, pageOrderAlerts, pageTesting, tabProductMods });
			tabOptions.SetBounds(4, 34, 484, 250);
			tabOptions.SelectedIndexChanged += new System.EventHandler(tabOptions_SelectedIndexChanged);
			tabOptions.SelectedIndexChanged += new System.EventHandler(LoadProductModifications);

			btnOK.Name = "btnOK";
			btnOK.Text = "&OK";
			btnOK.SetBounds(332, 292, 75, 23);
			btnOK.Click += new System.EventHandler(btnOK_Click);
			btnOK.MouseHover += new System.EventHandler(btnOK_MouseHover);
			btnCancel.Text = "&Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(413, 292, 75, 23);

			Controls.AddRange(new Control[] { tabOptions, btnOK, btnCancel });
			CancelButton = btnCancel;
			ClientSize = new Size(492, 340);
			Name = "DlgMaintainDivision";
			Text = "VBECS - Maintain Division";
			KeyDownSpeakMessage += new KeyDownSpeakMessageEventHandler(DlgMaintainDivision_KeyDownSpeakMessage);
			ResumeLayout(false);
		}

		private static Label AddLabel(Control parent, string text, int x, int y, int width)
		{
			Label label = new Label { Text = text };
			label.SetBounds(x, y, width, 18);
			parent.Controls.Add(label);
			return label;
		}

		private static NumericUpDown AddUpDown(Control parent, string name, int x, int y, int minimum, int maximum)
		{
			NumericUpDown upDown = new NumericUpDown { Name = name, Minimum = minimum, Maximum = maximum };
			upDown.SetBounds(x, y, 64, 20);
			parent.Controls.Add(upDown);
			return upDown;
		}

		private static RadioButton AddRadio(Control parent, string text, int x, int y)
		{
			RadioButton radio = new RadioButton { Text = text };
			radio.SetBounds(x, y, 150, 20);
			parent.Controls.Add(radio);
			return radio;
		}
	}
}
