/*
 * Holds the restriction release procedure name and its nine parameter names, keyed by
 * bloodunitmediaguid.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class ReleaseRestriction
        {
            public const string StoredProcName = "dbo.spReleaseRestriction";
            // Input Only
            public const string bloodunitmediaguid = "@bloodunitmediaguid";
            public const string comments = "@comments";
            public const string divisioncode = "@divisioncode";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string removerestrictiondate = "@removerestrictiondate";
            /// <summary>
            /// removerestrictiontechid and removerestrictiondate are both among the required
            /// entries.
            /// </summary>
            public const string removerestrictiontechid = "@removerestrictiontechid";
            public const string rowversion = "@rowversion";

            /// <summary>
            /// Six entries, including comments. The last-update stamps are the only parameters
            /// outside the list.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "bloodunitmediaguid", "comments", "divisioncode", "removerestrictiondate", "removerestrictiontechid", "rowversion" };


        }
    }
}
