/*
 * Names the procedure that checks a patient specimen for an associated diagnostic test, with its
 * two parameters, divisioncode and patientspecimenguid, both required.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class IsSpecimenAssociatedWithDiagnosticTest
        {
            public const string StoredProcName = "dbo.spIsSpecimenAssociatedWithDiagnosticTest";
            // Input Only
            public const string divisioncode = "@divisioncode";
            public const string patientspecimenguid = "@patientspecimenguid";

            public static string[] RequiredParameters = new string[] { "divisioncode", "patientspecimenguid" };


        }
    }
}
