/*
 * Names the order alert print procedure and its three parameters as constants.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class PatientOrderAlertPrint
        {
            public const string StoredProcName = "dbo.spPatientOrderAlertPrint";
            // Input Only
            public const string cprsordernumber = "@cprsordernumber";
            public const string divisioncode = "@divisioncode";
            public const string patientorderguid = "@patientorderguid";

            /// <summary>
            /// patientorderguid and divisioncode are required, and cprsordernumber is the one
            /// parameter not listed.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "divisioncode", "patientorderguid" };


        }
    }
}
