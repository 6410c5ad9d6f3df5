/*
 * Names the component class parameter seeding procedure and its four parameter-name constants.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class SeedComponentClassParameter
        {
            public const string StoredProcName = "dbo.spSeedComponentClassParameter";
            // Input Only
            public const string divisioncode = "@divisioncode";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";

            /// <summary>
            /// The required list holds only divisioncode, leaving out the three last-update
            /// parameters.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "divisioncode" };


        }
    }
}
