/*
 * Names the FDA registration number check procedure. It takes the same two parameter names as
 * IsLocalSupplierOnActiveBloodUnits, and both are required.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class IsValidFdaRegistrationNumber
        {
            public const string StoredProcName = "dbo.spIsValidFdaRegistrationNumber";
            // Input Only
            public const string divisioncode = "@divisioncode";
            public const string fdaregistrationnumber = "@fdaregistrationnumber";

            public static string[] RequiredParameters = new string[] { "divisioncode", "fdaregistrationnumber" };


        }
    }
}
