/*
 * Gives the procedure name and two parameter names, the product guid and the supplier guid, and
 * both are required. This group has no divisioncode parameter.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class IsProductShipperActive
        {
            public const string StoredProcName = "dbo.spIsProductShipperActive";
            // Input Only
            public const string bloodproductguid = "@bloodproductguid";
            public const string localsupplierguid = "@localsupplierguid";

            public static string[] RequiredParameters = new string[] { "bloodproductguid", "localsupplierguid" };


        }
    }
}
