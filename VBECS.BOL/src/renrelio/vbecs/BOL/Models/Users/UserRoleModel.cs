/*
 * Immutable pair of a role type and its display name, both set once by the constructor and not
 * changed afterwards.
 */
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL.Models.Users
{
    public class UserRoleModel
    {
        #region Data Members
        /// <summary>
        /// The primary key for the model
        /// </summary>
        public UserRoleType UserRoleId { get; private set; }
        public string UserRoleName { get; private set; }
        #endregion

        public UserRoleModel(UserRoleType userRoleId, string userRoleName)
        {
            UserRoleId = userRoleId;
            UserRoleName = userRoleName;
        }
        
    }
}
