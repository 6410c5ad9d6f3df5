/*
 * Gives the user division role insert procedure name and its seven parameter-name constants.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InsertVbecsUserDivisionRole
        {
            public const string StoredProcName = "dbo.spInsertVbecsUserDivisionRole";
            // Input Only
            public const string divisioncode = "@divisioncode";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string recordstatuscode = "@recordstatuscode";
            public const string userroleid = "@userroleid";
            public const string vbecsuserid = "@vbecsuserid";

            /// <summary>
            /// The four listed entries are the division, record status, role and user id, and the
            /// three last-update stamps are outside the list. Entries are field names, not the "@"
            /// values.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "divisioncode", "recordstatuscode", "userroleid", "vbecsuserid" };


        }
    }
}
