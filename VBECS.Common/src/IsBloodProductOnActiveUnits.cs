/*
 * Holds the procedure name and three parameter names for checking a blood product against active
 * units. RequiredParameters lists all three, including localsupplierguid.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class IsBloodProductOnActiveUnits
        {
            public const string StoredProcName = "dbo.spIsBloodProductOnActiveUnits";
            // Input Only
            public const string bloodproductguid = "@bloodproductguid";
            public const string divisioncode = "@divisioncode";
            public const string localsupplierguid = "@localsupplierguid";

            public static string[] RequiredParameters = new string[] { "bloodproductguid", "divisioncode", "localsupplierguid" };


        }
    }
}
