using System;
using System.Collections;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A comment of a transfusion reaction workup: a canned comment of its category, details
	/// typed by the user, or both.
	/// </summary>
	public class PatientTransfusionComment
	{
		public PatientTransfusionComment()
		{
			PatientTransfusionCommentGuid = Guid.NewGuid();
		}

		private PatientTransfusionComment(DataRow commentRow)
		{
			PatientTransfusionCommentGuid = (Guid)commentRow["PatientTransfusionCommentGuid"];
			CommentCategoryCode = commentRow["CommentCategoryCode"].ToString().Trim();
			PatientTransfusionReactionGuid = StDbNullConvert.ToGuid(commentRow["PatientTransfusionReactionGuid"]);
			PatientTransfusionCommentText = StDbNullConvert.ToString(commentRow["PatientTransfusionCommentText"]);
			CannedCommentGuid = StDbNullConvert.ToGuid(commentRow["CannedCommentGuid"]);
			RecordStatusCode = commentRow["RecordStatusCode"].ToString();
		}

		public Guid PatientTransfusionCommentGuid { get; private set; }

		/// <summary>
		/// The category (context) of the comment: T1, T2, TC, TB, PT.
		/// </summary>
		public string CommentCategoryCode { get; set; }

		public Guid PatientTransfusionReactionGuid { get; set; }

		public string PatientTransfusionCommentText { get; set; }

		public Guid CannedCommentGuid { get; set; }

		public string RecordStatusCode { get; set; }

		/// <summary>
		/// The comments of the transfusion or of the workup.
		/// </summary>
		public static ArrayList GetComments(Guid patientTransfusionGuid, Guid patientTransfusionReactionGuid)
		{
			ArrayList comments = new ArrayList();
			foreach (DataRow comment in DAL.TransfusionReaction.GetComments(patientTransfusionGuid, patientTransfusionReactionGuid).Rows)
				comments.Add(new PatientTransfusionComment(comment));
			return comments;
		}

		/// <summary>
		/// The comments as they are saved.
		/// </summary>
		internal static DataTable GetSaveTable(IList comments)
		{
			DataTable table = new DataTable("PatientTransfusionComment");
			table.Columns.Add("PatientTransfusionCommentGuid", typeof(Guid));
			table.Columns.Add("CommentCategoryCode");
			table.Columns.Add("PatientTransfusionReactionGuid", typeof(Guid));
			table.Columns.Add("PatientTransfusionCommentText");
			table.Columns.Add("CannedCommentGuid", typeof(Guid));
			table.Columns.Add("RecordStatusCode");
			foreach (PatientTransfusionComment comment in comments)
				table.Rows.Add(comment.PatientTransfusionCommentGuid, comment.CommentCategoryCode, comment.PatientTransfusionReactionGuid,
					StDbNullConvert.From(comment.PatientTransfusionCommentText), StDbNullConvert.From(comment.CannedCommentGuid), comment.RecordStatusCode);
			return table;
		}
	}
}
