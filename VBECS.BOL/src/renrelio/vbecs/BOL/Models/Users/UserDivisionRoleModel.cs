/*
 * Links a user's WID to one role and one division, with an active flag and a row version. Its
 * comparer sorts by the division's name, so Division must be set on both items before sorting.
 */
using System.Collections;
using System.Collections.Generic;

namespace renrelio.vbecs.BOL.Models.Users
{
    public class UserDivisionRoleModel
    {
        public string WID { get; private set; }
        public UserRoleModel Role { get; set; }
        public DivisionModel Division { get; set; }

        public bool IsActive { get; set; }

        public byte[] RowVersion { get; set; }

        public UserDivisionRoleModel()
        {
        }
        
        public class UserDivisionRoleModelComparer : IComparer<UserDivisionRoleModel>
        {
            #region IComparer<UserDivisionRoleModel> Members

            public int Compare(UserDivisionRoleModel x, UserDivisionRoleModel y)
            {
                return Comparer.DefaultInvariant.Compare(x.Division.DivisionName, y.Division.DivisionName);
            }
            #endregion
    }
    }
}
