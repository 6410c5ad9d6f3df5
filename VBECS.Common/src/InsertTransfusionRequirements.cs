/*
 * Collects the procedure name and seventeen parameter names for inserting a patient transfusion
 * requirement, each a string constant equal to its field name with "@" in front. The parameters
 * include both create stamps and last-update stamps, and RequiredParameters says which of the
 * parameters must be given.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InsertTransfusionRequirements
        {
            public const string StoredProcName = "dbo.spInsertTransfusionRequirements";
            // Input Only
            public const string antibodytypeid = "@antibodytypeid";
            public const string antigentypeid = "@antigentypeid";
            public const string componentrequirementid = "@componentrequirementid";
            public const string createdate = "@createdate";
            /// <summary>
            /// createdivisioncode is separate from divisioncode, and only divisioncode appears
            /// among the required entries.
            /// </summary>
            public const string createdivisioncode = "@createdivisioncode";
            public const string createuser = "@createuser";
            public const string divisioncode = "@divisioncode";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string patientguid = "@patientguid";
            public const string patienttransfusionrequirementguid = "@patienttransfusionrequirementguid";
            public const string recordstatuscode = "@recordstatuscode";
            public const string specimentestguid = "@specimentestguid";
            public const string transfusionrequirementcategorycode = "@transfusionrequirementcategorycode";
            public const string transfusionrequirementtext = "@transfusionrequirementtext";
            public const string vistaconversionindicator = "@vistaconversionindicator";

            /// <summary>
            /// Eight entries. The antibody, antigen and component requirement ids, specimentestguid
            /// and vistaconversionindicator are absent from this list.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "createdate", "createuser", "divisioncode", "patientguid", "patienttransfusionrequirementguid", "recordstatuscode", "transfusionrequirementcategorycode", "transfusionrequirementtext" };


        }
    }
}
