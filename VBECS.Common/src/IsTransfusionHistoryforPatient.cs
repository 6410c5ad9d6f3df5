/*
 * Holds the transfusion history check procedure name and its two parameter names, divisioncode and
 * patientguid, both listed as required.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class IsTransfusionHistoryforPatient
        {
            public const string StoredProcName = "dbo.spIsTransfusionHistoryforPatient";
            // Input Only
            public const string divisioncode = "@divisioncode";
            public const string patientguid = "@patientguid";

            public static string[] RequiredParameters = new string[] { "divisioncode", "patientguid" };


        }
    }
}
