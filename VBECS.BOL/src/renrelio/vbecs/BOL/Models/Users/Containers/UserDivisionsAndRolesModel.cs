/*
 * Three thin containers, each wrapping one sequence of user, role or division-role models passed
 * to its constructor. The reference is stored as given without a copy, so a lazy sequence runs
 * again on each enumeration.
 */
using System.Collections.Generic;

namespace renrelio.vbecs.BOL.Models.Users.Containers
{
    public class UserRolesModel
    {
        public UserRolesModel(IEnumerable<UserRoleModel> userRoleModels)
        {
            UserRoleModels = userRoleModels;
        }
        public IEnumerable<UserRoleModel> UserRoleModels { get; private set; }
    }

    public class UserDivisionsAndRolesModel
    {
        public IEnumerable<UserDivisionRoleModel> UserDivisionRoleModels { get; private set; }

        public UserDivisionsAndRolesModel(IEnumerable<UserDivisionRoleModel> models)
        {
            UserDivisionRoleModels = models;
        }
    }

    public class UsersModel
    {
        public UsersModel(IEnumerable<UserModel> users)
        {
            Users = users;
        }

        public IEnumerable<UserModel> Users { get; private set; }
    }
}
