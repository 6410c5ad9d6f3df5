using System;
using System.Data;
using System.Windows.Forms;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// Asks the user to confirm an override with a comment: one of the division's canned
	/// comments of the category or free text; OK is enabled once a comment is given.
	/// </summary>
	public class DlgOverrideComment : VbecsBaseForm
	{
		private readonly Label lblMessage = new Label();
		private readonly ComboBox cmbComment = new ComboBox();
		private readonly Button btnOK = new Button { Text = "&OK", DialogResult = DialogResult.OK, Enabled = false };

		public DlgOverrideComment(string title, string message, string category) : base(false)
		{
			ClientSize = new System.Drawing.Size(420, 190);
			lblMessage.SetBounds(12, 12, 396, 80);
			cmbComment.SetBounds(12, 100, 396, 21);
			cmbComment.MaxLength = 255;
			btnOK.SetBounds(252, 150, 75, 25);
			Button btnCancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel };
			btnCancel.SetBounds(333, 150, 75, 25);
			Controls.AddRange(new Control[] { lblMessage, cmbComment, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			Title = title;
			Message = message;
			foreach (DataRow row in BOL.CannedComment.GetCannedComments(LogonUser.LogonUserDivisionCode, category).Rows)
				cmbComment.Items.Add(row["CannedCommentText"].ToString());
			cmbComment.TextChanged += delegate { btnOK.Enabled = Comment.Length > 0; OnRefreshParentLockTimeEvent(); };
		}

		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		public string Message
		{
			get { return lblMessage.Text; }
			set { lblMessage.Text = value; }
		}

		/// <summary>The comment the user chose or typed.</summary>
		public string Comment
		{
			get { return cmbComment.Text.Trim(); }
		}
	}
}
