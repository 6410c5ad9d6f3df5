/*
 * Names the blood product activity check procedure and its two parameters, the product guid and
 * the division code, and RequiredParameters lists both.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class IsBloodProductActive
        {
            public const string StoredProcName = "dbo.spIsBloodProductActive";
            // Input Only
            public const string bloodproductguid = "@bloodproductguid";
            public const string divisioncode = "@divisioncode";

            public static string[] RequiredParameters = new string[] { "bloodproductguid", "divisioncode" };


        }
    }
}
