/*
 * Names the procedure and its one parameter, localsupplierguid, which is also the one required
 * entry. No division code is taken.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class IsLocalSupplierOnActiveBloodProducts
        {
            public const string StoredProcName = "dbo.spIsLocalSupplierOnActiveBloodProducts";
            // Input Only
            public const string localsupplierguid = "@localsupplierguid";

            public static string[] RequiredParameters = new string[] { "localsupplierguid" };


        }
    }
}
