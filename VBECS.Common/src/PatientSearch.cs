/*
 * Holds the patient search procedure name and four parameter names.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class PatientSearch
        {
            public const string StoredProcName = "dbo.spPatientSearch";
            // Input Only
            public const string DivisionCode = "@DivisionCode";
            public const string PatientLastName = "@PatientLastName";
            public const string PatientId = "@PatientSSN";
            public const string specimenuid = "@specimenuid";

            /// <summary>
            /// Only DivisionCode is required. The last name, id and specimen parameters are not
            /// listed.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "DivisionCode" };


        }
    }
}
