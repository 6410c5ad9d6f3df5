using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Reference lists of VBECS.
	/// </summary>
	public class ReferenceData
	{
		/// <summary>
		/// The testing method of the code.
		/// </summary>
		public static DataRow GetTestingMethod(string testingMethodCode)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetTestingMethod", StoredProcedure.MakeParameter("@testingmethodcode", testingMethodCode));
		}

		/// <summary>
		/// The user roles (UserRoleId, UserRoleName).
		/// </summary>
		public static DataTable GetUserRoleList()
		{
			return StoredProcedure.GetDataTable("dbo.spGetUserRoleList");
		}
	}
}
