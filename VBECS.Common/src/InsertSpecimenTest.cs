/*
 * Holds the name of the specimen-test insert procedure and the name of each of its parameters as
 * compile-time string constants, grouped in a class nested in VbecsStoredProcs. Code reaches them
 * by member access: for example, VbecsStoredProcs.InsertSpecimenTest.testdate gives "@testdate",
 * so each parameter name is typed once here rather than at every call. RequiredParameters picks
 * out the parameters that must be given.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        /// <summary>
        /// Abstract and made only of constants and one static array, so it is never instantiated
        /// and only groups names.
        /// </summary>
        public abstract class InsertSpecimenTest
        {
            public const string StoredProcName = "dbo.spInsertSpecimenTest";
            // Input Only
            public const string antibodytypeid = "@antibodytypeid";
            public const string autoinstrumentname = "@autoinstrumentname";
            public const string autoinstrumentqcindicator = "@autoinstrumentqcindicator";
            public const string bloodtesttypeid = "@bloodtesttypeid";
            public const string cannedcommentguid = "@cannedcommentguid";
            public const string correctedresultindicator = "@correctedresultindicator";
            public const string divisioncode = "@divisioncode";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string offsitecost = "@offsitecost";
            public const string offsiteindicator = "@offsiteindicator";
            public const string offsitelocation = "@offsitelocation";
            public const string orderedtestguid = "@orderedtestguid";
            public const string patientspecimenguid = "@patientspecimenguid";
            public const string patienttransfusionreactionguid = "@patienttransfusionreactionguid";
            public const string RackGuid = "@rackguid";
            public const string reactivityphasecode = "@reactivityphasecode";
            public const string specimentestguid = "@specimentestguid";
            public const string testcomments = "@testcomments";
            public const string testdate = "@testdate";
            public const string testingmethodcode = "@testingmethodcode";
            public const string testresultid = "@testresultid";
            public const string testtechid = "@testtechid";

            /// <summary>
            /// Entries are field names with no "@" prefix, so "testdate" matches the field
            /// testdate, not its value. Seven of the twenty-four parameters are listed.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "bloodtesttypeid", "divisioncode", "orderedtestguid", "patientspecimenguid", "specimentestguid", "testdate", "testtechid" };


        }
    }
}
