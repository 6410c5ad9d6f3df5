/*
 * Builds a dialog that asks whether an expired reagent lot may be used. Yes stays disabled until a
 * non-blank comment is typed, and No is also the cancel button, so Escape answers No. The caller
 * reads Comment once the dialog closes.
 */
using System;
using System.Windows.Forms;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// Asks whether an expired reagent lot may be used; Yes needs a comment.
	/// </summary>
	public class DlgExpiredAntisera : VbecsBaseForm
	{
		private readonly TextBox txtComment = new TextBox { MaxLength = 255 };

		public DlgExpiredAntisera(string message, Guid reagentGuid, string reagentTypeName, string lotNumber, DateTime expirationDate) : base(false)
		{
			Text = "VBECS - Expired Reagent";
			ClientSize = new System.Drawing.Size(420, 170);
			// An empty message adds no leading space. For example, type "Anti-A", lot "L1" and
			// message "" give "Anti-A lot L1 expired on …".
			Label lblMessage = new Label
			{
				Text = (message.Length > 0 ? message + " " : string.Empty) + reagentTypeName + " lot " + lotNumber + " expired on " +
					Common.VBECSDateTime.FormatDateTimeString(expirationDate) + ". Enter a comment to use it."
			};
			lblMessage.SetBounds(12, 12, 396, 60);
			txtComment.SetBounds(12, 80, 396, 20);
			Button btnYes = new Button { Text = "&Yes", DialogResult = DialogResult.Yes, Enabled = false };
			btnYes.SetBounds(252, 130, 75, 25);
			Button btnNo = new Button { Text = "&No", DialogResult = DialogResult.No };
			btnNo.SetBounds(333, 130, 75, 25);
			Controls.AddRange(new Control[] { lblMessage, txtComment, btnYes, btnNo });
			CancelButton = btnNo;
			// Yes is enabled by the trimmed Comment, so spaces alone keep it disabled. Each edit
			// also calls OnRefreshParentLockTimeEvent.
			txtComment.TextChanged += delegate { btnYes.Enabled = Comment.Length > 0; OnRefreshParentLockTimeEvent(); };
		}

		/// <summary>Why the expired lot is used.</summary>
		public string Comment
		{
			get { return txtComment.Text.Trim(); }
		}
	}
}
