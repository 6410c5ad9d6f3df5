/*
 * Supplies the procedure name and twelve parameter-name constants for inserting a specimen test
 * threshold. Each value is its field name prefixed with "@", and RequiredParameters marks six of
 * them as mandatory.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InsertSpecimenTestThreshold
        {
            public const string StoredProcName = "dbo.spInsertSpecimenTestThreshold";
            // Input Only
            public const string componentclassid = "@componentclassid";
            public const string divisioncode = "@divisioncode";
            public const string labtestid = "@labtestid";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string recordstatuscode = "@recordstatuscode";
            public const string reporttypeid = "@reporttypeid";
            public const string specimentestthresholdguid = "@specimentestthresholdguid";
            public const string specimentypecode = "@specimentypecode";
            public const string thresholdresult = "@thresholdresult";
            public const string vistalaboratorytestname = "@vistalaboratorytestname";

            /// <summary>
            /// componentclassid, reporttypeid, thresholdresult and the three last-update stamps are
            /// not in this list. The entries match field names, not the "@" values.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "divisioncode", "labtestid", "recordstatuscode", "specimentestthresholdguid", "specimentypecode", "vistalaboratorytestname" };


        }
    }
}
