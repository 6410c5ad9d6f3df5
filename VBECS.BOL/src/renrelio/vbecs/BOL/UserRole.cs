using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A user's role, as a division role row holds it (UserRoleId).
	/// </summary>
	public class UserRole
	{
		public UserRole(DataRow dtRow)
		{
			Utility.RequireNonNullColumns(dtRow, "UserRoleId");
			UserRoleId = (UserRoleType)dtRow["UserRoleId"].ToInt32();
		}

		public UserRoleType UserRoleId { get; private set; }

		public DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			dtRow["UserRoleId"] = (int)UserRoleId;
			return dtRow;
		}
	}
}
