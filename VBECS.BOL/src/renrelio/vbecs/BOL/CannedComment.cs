using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The comments a division keeps ready for each context.
	/// </summary>
	public class CannedComment
	{
		/// <summary>
		/// The division's comments of the context (CannedCommentGuid, CannedCommentText).
		/// </summary>
		public static DataTable GetCannedComments(string divisionCode, string contextCode)
		{
			return DAL.CannedComment.GetCannedComments(divisionCode, contextCode);
		}
	}
}
