using System;
using System.Windows.Forms;

namespace renrelio.vbecs.GUI
{
	/// <summary>
	/// Shows an error VBECS cannot recover from, with its full details, before VBECS exits.
	/// </summary>
	public class UnhandledExceptionDialog : Form
	{
		private const string Caption = "VBECS - Unhandled Error";

		public UnhandledExceptionDialog(Exception exception)
		{
			Text = Caption;
			ClientSize = new System.Drawing.Size(560, 360);
			StartPosition = FormStartPosition.CenterScreen;
			TextBox details = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Text = exception.ToString() };
			details.SetBounds(12, 40, 536, 270);
			Label message = new Label { Text = "VBECS met an error it cannot recover from and will close. The details follow." };
			message.SetBounds(12, 12, 536, 24);
			Button ok = new Button { Text = "&OK", DialogResult = DialogResult.OK };
			ok.SetBounds(473, 322, 75, 25);
			Controls.AddRange(new Control[] { message, details, ok });
			AcceptButton = ok;
		}

		/// <summary>
		/// Said when the error could not even be shown.
		/// </summary>
		public static void DisplayExceptionInExceptionHandlingMessage()
		{
			MessageBox.Show("VBECS met an error while handling an error and will close.", Caption, MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}
	}
}
