using System;
using System.ComponentModel;
using System.Windows.Forms;
using renrelio.vbecs.BOL;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.GUI
{
	/// <summary>
	/// The main window of VBECS: it logs the Windows user on to VBECS and to a division, and
	/// opens the screens of its menu as children.
	/// </summary>
	public class FrmVbecs : FrmAppMainFormBase
	{
		public FrmVbecs()
		{
			Text = "VBECS";
			IsMdiContainer = true;
			RequiredFieldsLabel = false;
			WindowState = FormWindowState.Maximized;
			Menu = new MainMenu(new MenuItem[]
			{
				new MenuItem("&Reports", new MenuItem[]
				{
					new MenuItem("&Prolonged Transfusion Time...", delegate { FrmProlongedTransfusionReport.DisplayReport(this); })
				}),
				new MenuItem("&Supervisor", new MenuItem[]
				{
					new MenuItem("Maintain &Division...", delegate { new DlgMaintainDivision().ShowDialogFromLockedParent(this, false); })
				})
			});
		}

		[STAThread]
		private static void Main()
		{
			InitializeGlobalExceptionHandling();
			AppMainForm = new FrmVbecs();
			Application.Run(AppMainForm);
		}

		/// <summary>
		/// Logs on: the user's division is his effective one (the first, where he has several),
		/// whose lock timeout the locks then keep. A failed logon is reported as the global
		/// handler reports errors, and ends VBECS without touching the database again.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			try
			{
				VbecsUser user = VbecsUser.LogonToVbecs();
				user.LogonToDivision(user.DivisionsAndRoles.EffectiveDivisions[0].DivisionCode);
				SetThisUser = user;
				Text = "VBECS - " + user.CurrentDivisionRole.Division.DivisionName;
				LockInactivityTimeout = user.CurrentDivisionRole.Division.LockInactivityTimeoutMin;
			}
			catch (VbecsLogonException xcp)
			{
				// A refused logon (unknown or inactive user, no division) is no fault: its message
				// is shown and VBECS ends.
				DontAskForAppExitConfirmation = true;
				MessageBox.Show(this, xcp.Message, "VBECS", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ExitApplication(false, true);
			}
			catch (Exception xcp)
			{
				DontAskForAppExitConfirmation = true;
				OnUnhandledException(this, new UnhandledExceptionEventArgs(xcp, false));
				ExitApplication(false, true);
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (!DontAskForAppExitConfirmation && GuiMessenger.ShowMessageBox(StrRes.ConfMsg.Common.ExitVbecs()) != DialogResult.Yes)
			{
				e.Cancel = true;
				return;
			}
			base.OnClosing(e);
		}
	}
}
