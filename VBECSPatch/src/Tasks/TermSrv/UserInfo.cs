/*
 * Holds one Terminal Services session's id, state, user and client name, which TSManager fills and
 * copies.
 */
using System;

namespace VBECSPatch.Tasks.TermSrv
{
    public class UserInfo
    {
        public UserInfo(UserInfo clone)
        {
            SessionID        = Convert.ToUInt32(clone.SessionID);
            ConnectionState  = clone.ConnectionState;
            UserName         = clone.UserName;
            ClientName       = clone.ClientName;
        }

        public UserInfo()
        {
        }

        public uint SessionID;
        public string ConnectionState;
        public string UserName;
        public string ClientName;

        public bool isSystem()
        {
            // An empty user name, or "administrator" in any letter case, counts as system, so
            // KillSessions leaves that session alone.
            if ((UserName == string.Empty) || (UserName.ToLower() == "administrator")) return true;
            return false;
        }

        public override string ToString()
        {
            // The id is left-aligned in 15 columns. For example, id 3, user "user1" and client
            // "PC1" give "3", then 14 spaces, then "user1 (PC1)"; a blank client adds nothing.
            return string.Format("{0,-15}{1}", SessionID, UserName + ((ClientName.Trim() == "") ?  "" : " (" + ClientName + ")"));
        }

        public void Clear()
        {
            SessionID = 0;
            ConnectionState = "";
            UserName = "";
            ClientName = "";
        }
    }
}
