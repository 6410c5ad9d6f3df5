/*
 * Keeps the procedure name and eleven parameter names for inserting a user record, each constant
 * being the parameter name with its "@" prefix.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InsertVbecsUser
        {
            public const string StoredProcName = "dbo.spInsertVbecsUser";
            // Input Only
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string recordstatuscode = "@recordstatuscode";
            public const string userduz = "@userduz";
            public const string useremail = "@useremail";
            public const string userinitials = "@userinitials";
            public const string username = "@username";
            public const string vbecsuserguid = "@vbecsuserguid";
            public const string vbecsuserid = "@vbecsuserid";
            public const string vistausername = "@vistausername";

            /// <summary>
            /// Seven entries, and both vbecsuserguid and vbecsuserid are among them. useremail and
            /// the three last-update stamps are the parameters left out.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "recordstatuscode", "userduz", "userinitials", "username", "vbecsuserguid", "vbecsuserid", "vistausername" };


        }
    }
}
