/*
 * Describes one user account by Guid, WID, Windows and VistA names, DUZ, email, initials, active
 * flag, role and row version. Its comparer orders users by WinUserName using the invariant-culture
 * Comparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace renrelio.vbecs.BOL.Models.Users
{
    public class UserModel
    {
        public Guid Guid { get; set; }
        public string WID { get; set; }
        public string WinUserName { get; set; }
        public string VistAUserName { get; set; }
        public string DUZ { get; set; }
        public string EMail { get; set; }
        public string Initials { get; set; }
        public bool IsActive { get; set; }
        public UserRoleModel UserRoleID { get; set; }
        public byte[] RowVersion { get; set; }

        public bool _isDefaultUser;

        public UserModel()
        {
        }

        /// <summary>
        /// Sets only the two identifiers; Guid stays Guid.Empty, IsActive stays false and the
        /// remaining references stay null.
        /// </summary>
        public UserModel(string wid, string winUserName)
        {
            WID = wid;
            WinUserName = winUserName;
        }

        public class UserModelComparer : IComparer<UserModel>
        {
            #region IComparer<UserModel> Members

            public int Compare(UserModel x, UserModel y)
            {
                return Comparer.DefaultInvariant.Compare(x.WinUserName, y.WinUserName);
            }
            #endregion
        }
    }
}
