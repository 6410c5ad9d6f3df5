/*
 * Names the status check procedure and its single parameter, divisioncode, which is also the only
 * required entry.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class IsBloodUnitNotInFinalStatus
        {
            public const string StoredProcName = "dbo.spIsBloodUnitNotInFinalStatus";
            // Input Only
            public const string divisioncode = "@divisioncode";

            public static string[] RequiredParameters = new string[] { "divisioncode" };


        }
    }
}
