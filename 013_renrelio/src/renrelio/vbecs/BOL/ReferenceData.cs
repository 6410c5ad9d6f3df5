using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Reference lists of VBECS.
	/// </summary>
	public class ReferenceData
	{
		/// <summary>
		/// The user roles (UserRoleId, UserRoleName).
		/// </summary>
		public static DataTable GetUserRoleList()
		{
			return DAL.ReferenceData.GetUserRoleList();
		}
	}
}
