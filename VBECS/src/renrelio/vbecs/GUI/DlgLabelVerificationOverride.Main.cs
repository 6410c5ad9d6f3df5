using System;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.GUI
{
	public partial class DlgLabelVerificationOverride
	{
		/// <summary>
		/// The canned comments' category of label verification.
		/// </summary>
		private const string LabelVerificationCommentCategory = "LV";

		/// <summary>
		/// OK reads "&amp;OK" and is enabled once a comment is chosen or typed; the comment list is
		/// the division's label-verification comments.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			btnOK.Text = "&OK";
			cmbComment.TextChanged += delegate { btnOK.EnabledButton = cmbComment.Text.Trim().Length > 0; };
			base.OnLoad(e);
			foreach (DataRow row in BOL.CannedComment.GetCannedComments(LogonUser.LogonUserDivisionCode, LabelVerificationCommentCategory).Rows)
				cmbComment.Items.Add(row["CannedCommentText"].ToString());
		}

		/// <summary>
		/// The comment the user proceeds with, followed by its details where he gave any.
		/// </summary>
		public string Comment
		{
			get
			{
				string details = txtComment.Text.Trim();
				return cmbComment.Text.Trim() + (details.Length > 0 ? ": " + details : string.Empty);
			}
		}
	}
}
