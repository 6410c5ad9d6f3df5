using System;
using System.Collections.Generic;
using renrelio.vbecs.BOL.Models.Users;
using renrelio.vbecs.BOL.Models.Users.Containers;

namespace renrelio.vbecs.BOL.Services.UserRoles
{
	/// <summary>
	/// The user roles and users' division roles, for the admin screens.
	/// </summary>
	public interface IUserRoleService
	{
		UserRolesModel GetAllUserRoles(Action<Exception> exceptionCallback);
		UserDivisionsAndRolesModel GetUserDivisionsAndRolesByWID(string WID, Action<Exception> exceptionCallback);
		void SaveUserDivisionRolesByWID(string WID, List<UserDivisionRoleModel> models, Action<Exception> exceptionCallback);
	}
}
