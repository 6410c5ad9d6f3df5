/*
 * Names the procedure that releases an ordered unit and its eight parameters as constants.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class ReleaseOrderedUnits
        {
            public const string StoredProcName = "dbo.spReleaseOrderedUnits";
            // Input Only
            public const string divisioncode = "@divisioncode";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string orderedunitguid = "@orderedunitguid";
            public const string releasedate = "@releasedate";
            public const string releasetechid = "@releasetechid";
            /// <summary>
            /// rowversion is listed as required together with the unit guid.
            /// </summary>
            public const string rowversion = "@rowversion";

            /// <summary>
            /// Five entries: the division, unit guid, release date, release tech id and rowversion.
            /// The three last-update stamps are left out.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "divisioncode", "orderedunitguid", "releasedate", "releasetechid", "rowversion" };


        }
    }
}
