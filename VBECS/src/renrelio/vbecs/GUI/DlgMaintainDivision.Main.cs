/*
 * Edits a division's settings. The controls are filled while _loadingDetails is set, so the change
 * handlers write nothing back during the load. After that, each edit goes straight into the
 * Division or its DivisionAlerts, and SetOkButton enables OK only when the division is dirty and
 * valid and the error provider holds no message. OK persists the division and closes the dialog,
 * and product modifications are read only when their tab is first selected.
 */
using System;
using System.Data;
using System.Windows.Forms;
using renrelio.vbecs.BOL;
using renrelio.vbecs.BOL.Models.Modify;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.GUI
{
	public partial class DlgMaintainDivision
	{
		private readonly Division _division;
		private bool _loadingDetails;
		private bool _productModificationsLoaded;

		/// <summary>
		/// Maintains the logged-on division.
		/// </summary>
		public DlgMaintainDivision()
			: this(new Division(LogonUser.LogonUserDivisionCode))
		{
		}

		public DlgMaintainDivision(Division division)
		{
			_division = division;
			// The controls exist only after InitializeComponent, so it must run before LoadDetails
			// fills them.
			InitializeComponent();
			LoadDetails();
		}

		/// <summary>
		/// Shows the division's settings; nothing is written back while they load.
		/// </summary>
		private void LoadDetails()
		{
			_loadingDetails = true;
			lblDivision.Text = _division.DivisionCode + " - " + _division.DivisionName;
			txtMedicalDirector.Text = _division.MedicalDirectorName;
			updLockTimeout.Value = _division.LockInactivityTimeoutMin;
			txtLoginMessage.Text = _division.LoginMessageText;
			DivisionAlerts alerts = _division.DivisionAlerts;
			chkIconAlerts.Checked = pnlIconAlerts.Enabled = alerts.IconAlertsIndicator;
			updRefreshRate.Value = alerts.IconRefreshRate;
			rdoIconDeadline.Checked = alerts.IconOrderAlertType == OrderAlertTypeCode.DeadlinePredefined;
			rdoIconAllOrders.Checked = !rdoIconDeadline.Checked;
			updIconOrdersNeeded.Value = alerts.IconOrdersNeededHours;
			chkPrinterAlerts.Checked = pnlPrinterAlerts.Enabled = alerts.PrinterAlertsIndicator;
			txtAlertPrinter.Text = alerts.PrinterAlertsPrinterName;
			rdoPrinterDeadline.Checked = alerts.PrinterOrderAlertType == OrderAlertTypeCode.DeadlinePredefined;
			rdoPrinterAllOrders.Checked = !rdoPrinterDeadline.Checked;
			updPrinterOrdersNeeded.Value = alerts.PrinterOrdersNeededHours;
			rdoAllPhases.Checked = _division.ReactivityPhaseCode == ReactivityPhase.IS_RT;
			rdoAHGOnly.Checked = _division.ReactivityPhaseCode == ReactivityPhase.IS_AHG;
			// Both dirty flags are cleared after the controls are filled. This keeps the load
			// itself from counting as a change, so OK starts disabled.
			_division.IsDirty = alerts.IsDirty = false;
			_loadingDetails = false;
			// This runs after the flag is cleared because SetOkButton does nothing while
			// _loadingDetails is true.
			SetOkButton();
		}

		private void updLockTimeout_Leave(object sender, EventArgs e)
		{
			try
			{
				_division.LockInactivityTimeoutMin = Convert.ToInt32(updLockTimeout.Value);
				errError.SetVbecsError(updLockTimeout, string.Empty);
			}
			catch (BusinessObjectException BOexc)
			{
				// The rejected value's message stays beside the control and keeps OK disabled
				// until a valid value clears it.
				errError.SetVbecsError(updLockTimeout, BOexc.Message);
			}
			SetOkButton();
		}

		private void updPrinterOrdersNeeded_Leave(object sender, EventArgs e)
		{
			try
			{
				_division.DivisionAlerts.PrinterOrdersNeededHours = Convert.ToInt32(updPrinterOrdersNeeded.Value);
				errError.SetVbecsError(lblPrinterHours, string.Empty);
			}
			catch (BusinessObjectException BOexc)
			{
				// A rejected number of hours is stored as 0, and the message is shown beside the
				// hours label rather than the up-down.
				_division.DivisionAlerts.PrinterOrdersNeededHours = 0;
				errError.SetVbecsError(lblPrinterHours, BOexc.Message);
			}
			SetOkButton();
		}

		/// <summary>
		/// The alert switches, kinds and printer go to the division's alerts as they change.
		/// </summary>
		private void AlertSettings_Changed(object sender, EventArgs e)
		{
			if (_loadingDetails)
				return;

			DivisionAlerts alerts = _division.DivisionAlerts;
			// Each checkbox both sets its indicator and enables its panel. Disabling a panel
			// raises EnabledChanged, which has its own handlers.
			alerts.IconAlertsIndicator = pnlIconAlerts.Enabled = chkIconAlerts.Checked;
			alerts.PrinterAlertsIndicator = pnlPrinterAlerts.Enabled = chkPrinterAlerts.Checked;
			alerts.IconOrderAlertType = rdoIconDeadline.Checked ? OrderAlertTypeCode.DeadlinePredefined : OrderAlertTypeCode.AllOrders;
			alerts.PrinterOrderAlertType = rdoPrinterDeadline.Checked ? OrderAlertTypeCode.DeadlinePredefined : OrderAlertTypeCode.AllOrders;
			alerts.PrinterAlertsPrinterName = txtAlertPrinter.Text.Trim();
			// Alerts are marked dirty on any change, even one that restores the loaded value.
			alerts.IsDirty = true;
			SetOkButton();
		}

		/// <summary>
		/// OK saves: it is enabled once something changed and no value is in error.
		/// </summary>
		private void SetOkButton()
		{
			// All three conditions are needed. A valid edit made while a rejected lock timeout
			// still shows its message leaves OK disabled.
			if (!_loadingDetails)
				btnOK.EnabledButton = _division.IsDirty && _division.IsValid && errError.GetErrorMessages().Length == 0;
		}

		/// <summary>
		/// A disabled OK tells why in its tooltip.
		/// </summary>
		private void btnOK_MouseHover(object sender, EventArgs e)
		{
			SetOkButton();
			// The tooltip joins the error provider's messages with the division's broken rules.
			// When both are empty, it says nothing was changed.
			string errors = (errError.GetErrorMessages() + " " + _division.GetBrokenRulesMessage(Name)).Trim();
			btnOK.SetToolTip(btnOK.EnabledButton ? string.Empty : errors.Length > 0 ? errors : "Nothing was changed.");
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The wait cursor reverts when the using block ends, even if Persist throws. In that
			// case DialogResult is never set.
			using (new WaitCursor())
			{
				_division.Persist(UpdateFunction.MaintainDivision);
			}
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The division's product modifications and their costs, read when their tab is first shown.
		/// </summary>
		private void LoadProductModifications(object sender, EventArgs e)
		{
			// This handler fires on every tab change. The flag is set before the read, so the list
			// is filled at most once.
			if (tabOptions.SelectedTab != tabProductMods || _productModificationsLoaded)
				return;

			_productModificationsLoaded = true;
			foreach (DataRow modification in DAL.Division.GetDivisionProductModifications(_division.DivisionCode).Rows)
			{
				// Each code is turned into display text, and the cost is formatted as currency in
				// the current culture.
				string text = new ProductModificationParameter(new GetDivisionProductModificationsDao { ProductModificationCode = modification["ProductModificationCode"].ToString() }).ProductModificationText;
				lvProductMods.Items.Add(new ListViewItem(new string[] { text, string.Format("{0:C}", modification["ProductModificationCost"]) }));
			}
		}
	}
}
