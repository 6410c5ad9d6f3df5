/*
 * Holds the procedure name and two parameter names. The supplier is given by fdaregistrationnumber
 * together with divisioncode, and both are required.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class IsLocalSupplierOnActiveBloodUnits
        {
            public const string StoredProcName = "dbo.spIsLocalSupplierOnActiveBloodUnits";
            // Input Only
            public const string divisioncode = "@divisioncode";
            public const string fdaregistrationnumber = "@fdaregistrationnumber";

            public static string[] RequiredParameters = new string[] { "divisioncode", "fdaregistrationnumber" };


        }
    }
}
