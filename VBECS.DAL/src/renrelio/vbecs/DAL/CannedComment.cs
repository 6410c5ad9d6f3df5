using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The canned comments of a division.
	/// </summary>
	public class CannedComment
	{
		/// <summary>
		/// The division's comments of the context (CannedCommentGuid, CannedCommentText).
		/// </summary>
		public static DataTable GetCannedComments(string divisionCode, string contextCode)
		{
			return StoredProcedure.GetDataTable("dbo.spGetCannedComments",
				StoredProcedure.MakeParameter("@divisioncode", divisionCode),
				StoredProcedure.MakeParameter("@cannedcommentcategorycode", contextCode));
		}
	}
}
