/*
 * Names the procedure that seeds all day-one templates for a division, with its four parameter
 * names.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class SeedAllDayOneTemplatesForDivision
        {
            public const string StoredProcName = "dbo.spSeedAllDayOneTemplatesForDivision";
            // Input Only
            public const string divisioncode = "@divisioncode";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";

            /// <summary>
            /// Only divisioncode is required, and the three last-update stamps are not listed.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "divisioncode" };


        }
    }
}
