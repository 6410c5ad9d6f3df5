/*
 * Holds the procedure name and ten parameter names for restoring a restriction, keyed by
 * bloodunitmediaguid.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class RestoreRestriction
        {
            public const string StoredProcName = "dbo.spRestoreRestriction";
            // Input Only
            public const string bloodunitmediaguid = "@bloodunitmediaguid";
            public const string comments = "@comments";
            /// <summary>
            /// directedpatientguid is among the required entries here.
            /// </summary>
            public const string directedpatientguid = "@directedpatientguid";
            public const string divisioncode = "@divisioncode";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string removerestrictiondate = "@removerestrictiondate";
            public const string removerestrictiontechid = "@removerestrictiontechid";
            public const string rowversion = "@rowversion";

            /// <summary>
            /// Six entries. removerestrictiondate is not listed while removerestrictiontechid is,
            /// and the last-update stamps are also left out.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "bloodunitmediaguid", "comments", "directedpatientguid", "divisioncode", "removerestrictiontechid", "rowversion" };


        }
    }
}
