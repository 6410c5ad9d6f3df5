/*
 * Event handlers for a division-maintenance dialog that copy spinner values into the division's
 * alert settings and show or clear errors beside the related labels. Each spinner handler converts
 * the value to an integer and stores it. On a FormatException or BusinessObjectException it stores
 * zero instead, and the Leave handlers use the current alert settings to decide whether a format
 * error is shown. Panel EnabledChanged handlers rerun those checks when a panel is enabled and
 * clear its errors when it is disabled. Other handlers pick the F1 help topic per tab, set the
 * reactivity phase, and speak the disabled OK button's tooltip.
 */
using System;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.GUI
{
    /// <summary>
    /// Maintain Division Details
    /// </summary>
    public partial class DlgMaintainDivision : VbecsBaseForm
    {
        #region Subroutines

        private void updRefreshRate_Leave(object sender, EventArgs e)
        {
            try
            {
                // The property setter can reject the value with a BusinessObjectException, caught
                // below; on success any earlier error on the label is cleared.
                _division.DivisionAlerts.IconRefreshRate = Convert.ToInt32(updRefreshRate.Value);
                errError.SetVbecsError(lblSeconds, string.Empty);
            }
            catch (FormatException exc)
            {
                // A format failure stores zero, but the message is shown only while the icon
                // alerts indicator is on, so an unused setting never displays an error.
                _division.DivisionAlerts.IconRefreshRate = 0;
                if (_division.DivisionAlerts.IconAlertsIndicator)
                    errError.SetVbecsError(lblSeconds, exc.Message); //--- report error only if indicator is true
                else
                    errError.SetVbecsError(lblSeconds, string.Empty); //--- report no error otherwise
            }
            catch (renrelio.vbecs.BOL.BusinessObjectException BOexc)
            {
                // A business-rule rejection always shows its message, whatever the indicator
                // state.
                _division.DivisionAlerts.IconRefreshRate = 0;
                errError.SetVbecsError(lblSeconds, BOexc.Message);
            }

        }

        private void updIconOrdersNeeded_ValueChanged(object sender, EventArgs e)
        {
            // Skipped while details are being loaded, so filling the form from the division
            // neither writes back nor raises errors.
            if (_loadingDetails)
                return;

            try
            {
                _division.DivisionAlerts.IconOrdersNeededHours = Convert.ToInt32(updIconOrdersNeeded.Value);
                errError.SetVbecsError(lblIconHours, string.Empty);
            }
            catch (FormatException)
            {
                // Unlike the Leave handler, a format failure here only resets the value to zero
                // and leaves any error already shown on the label untouched.
                _division.DivisionAlerts.IconOrdersNeededHours = 0;
            }
            catch (renrelio.vbecs.BOL.BusinessObjectException BOexc)
            {
                _division.DivisionAlerts.IconOrdersNeededHours = 0;
                errError.SetVbecsError(lblIconHours, BOexc.Message);
            }
        }

        private void updIconOrdersNeeded_Leave(object sender, EventArgs e)
        {
            try
            {
                _division.DivisionAlerts.IconOrdersNeededHours = Convert.ToInt32(updIconOrdersNeeded.Value);
                errError.SetVbecsError(lblIconHours, string.Empty);
            }
            catch (FormatException exc)
            {
                _division.DivisionAlerts.IconOrdersNeededHours = 0;
                // Only the predefined-deadline alert type uses this hours value, so only then is a
                // format error displayed.
                if (_division.DivisionAlerts.IconOrderAlertType == OrderAlertTypeCode.DeadlinePredefined)
                    errError.SetVbecsError(lblIconHours, exc.Message); //--- report error only if predefined deadline is enabled
                else
                    errError.SetVbecsError(lblIconHours, string.Empty); //--- report no error otherwise
            }
            catch (renrelio.vbecs.BOL.BusinessObjectException BOexc)
            {
                _division.DivisionAlerts.IconOrdersNeededHours = 0;
                errError.SetVbecsError(lblIconHours, BOexc.Message);
            }
        }

        private void tabOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If the selected tab matches none of these pages, the help topic stays as it was.
            if(tabOptions.SelectedTab == pageDivision)
            {
                // Set F1 access to page current help topic
                base.SetThisHelpFile(this, StrRes.HelpFiles.UC009.DlgMaintainDivision());
            }
            else if (tabOptions.SelectedTab == pageLoginMessage)
            {
                base.SetThisHelpFile(this, StrRes.HelpFiles.UC095.DlgMaintainDivision_Login());
            }
            else if (tabOptions.SelectedTab == pageOrderAlerts)
            {
                base.SetThisHelpFile(this, StrRes.HelpFiles.UC095.DlgMaintainDivision());
            }
            else if (tabOptions.SelectedTab == pageTesting)
            {
                // Set F1 access to page current help topic
                base.SetThisHelpFile(this, StrRes.HelpFiles.UC055.DlgMaintainDivision());
            }
            else if (tabOptions.SelectedTab == tabProductMods)
            {
                // Set F1 access to page current help topic
                base.SetThisHelpFile(this, StrRes.HelpFiles.UC010.DlgMaintainDivision());
            }
        }

        private void pnlPrinterAlerts_EnabledChanged(object sender, EventArgs e)
        {
            if (_loadingDetails)
                return;

            // Enabling the panel re-validates its current value through the Leave handler;
            // disabling clears the error because the field no longer applies.
            if (pnlPrinterAlerts.Enabled)
                updPrinterOrdersNeeded_Leave(sender, e);
            else
                errError.SetVbecsError(lblPrinterHours, string.Empty);
        }

        private void pnlIconAlerts_EnabledChanged(object sender, EventArgs e)
        {
            if (_loadingDetails)
                return;

            if (pnlIconAlerts.Enabled)
            {
                // Both icon fields are checked in turn, each setting or clearing the error on its
                // own label.
                updRefreshRate_Leave(sender, e);
                updIconOrdersNeeded_Leave(sender, e);
            }
            else
            {
                errError.SetVbecsError(lblSeconds, string.Empty);
                errError.SetVbecsError(lblIconHours, string.Empty);
            }
        }

        #endregion

        private void rdoAllPhases_CheckedChanged(object sender, EventArgs e)
        {
            // The handler does not read the Checked state, so it assigns IS_RT on every
            // CheckedChanged event this button raises.
            _division.ReactivityPhaseCode = ReactivityPhase.IS_RT;
        }

        private void rdoAHGOnly_CheckedChanged(object sender, EventArgs e)
        {
            _division.ReactivityPhaseCode = ReactivityPhase.IS_AHG;
        }

        private void DlgMaintainDivision_KeyDownSpeakMessage(object sender, EventArgs e)
        {
            string tooltip = "";
            // When OK is enabled an empty message is spoken; when it is disabled, the hover
            // handler runs first so the tooltip is filled before it is read.
            if (!btnOK.EnabledButton)
            {
                this.btnOK_MouseHover(this, EventArgs.Empty);
                tooltip = btnOK.GetToolTip();            
            }
            base.SpeakMessage(tooltip);
        }
    }
}
