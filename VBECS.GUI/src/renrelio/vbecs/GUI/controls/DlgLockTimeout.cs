/*
 * Shows the string resource's ResString in a fixed-size notice with one OK button. OK is the
 * accept button, so Enter also closes the notice with DialogResult.OK.
 */
using System.Windows.Forms;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// Tells the user that the form's record locks expired.
	/// </summary>
	public class DlgLockTimeout : VbecsBaseForm
	{
		public DlgLockTimeout(StrRes.StringResourceItem message, LockFunctions lockFunction) : base(false)
		{
			Text = "VBECS - Lock Timeout";
			ClientSize = new System.Drawing.Size(360, 150);
			Label text = new Label { Text = message.ResString };
			text.SetBounds(12, 40, 336, 60);
			Button ok = new Button { Text = "&OK", DialogResult = DialogResult.OK };
			ok.SetBounds(270, 110, 75, 25);
			Controls.AddRange(new Control[] { text, ok });
			AcceptButton = ok;
		}
	}
}
