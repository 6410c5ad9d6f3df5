/*
 * Gives the procedure name and two parameter names for checking a local supplier by registration
 * number. Both divisioncode and iccbbaregistrationnumber are listed as required.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class IsLocalSupplierActiveByIccbbaRegNum
        {
            public const string StoredProcName = "dbo.spIsLocalSupplierActiveByIccbbaRegNum";
            // Input Only
            public const string divisioncode = "@divisioncode";
            public const string iccbbaregistrationnumber = "@iccbbaregistrationnumber";

            public static string[] RequiredParameters = new string[] { "divisioncode", "iccbbaregistrationnumber" };


        }
    }
}
