/*
 * Lists the division-base insert procedure and its twenty parameter names, so code building the
 * call can take every name from VbecsStoredProcs.InsertVamcDivisionBase instead of spelling it
 * out.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        /// <summary>
        /// Only constants and one static array live here, and the abstract modifier keeps the class
        /// from being instantiated.
        /// </summary>
        public abstract class InsertVamcDivisionBase
        {
            public const string StoredProcName = "dbo.spInsertVamcDivisionBase";
            // Input Only
            public const string accessionareaid = "@accessionareaid";
            public const string daylightsavingstypeid = "@daylightsavingstypeid";
            public const string divisioncode = "@divisioncode";
            public const string divisionguid = "@divisionguid";
            public const string divisionname = "@divisionname";
            public const string facilityguid = "@facilityguid";
            public const string invoicetemplatetext = "@invoicetemplatetext";
            public const string labelprinteruseindicator = "@labelprinteruseindicator";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string localsupplierguid = "@localsupplierguid";
            public const string lockinactivitytimeoutmin = "@lockinactivitytimeoutmin";
            public const string printername = "@printername";
            public const string recordstatuscode = "@recordstatuscode";
            public const string servicetypeindicator = "@servicetypeindicator";
            public const string timezoneid = "@timezoneid";
            /// <summary>
            /// The three label printer endpoint parameters follow timezoneid instead of sitting in
            /// alphabetical order with the others. Their values still follow the rule of "@" plus
            /// the field name.
            /// </summary>
            public const string labelprinterendpointaddress = "@labelprinterendpointaddress";
            public const string labelprinterendpointport = "@labelprinterendpointport";
            public const string labelprinterendpointtype = "@labelprinterendpointtype";

            /// <summary>
            /// Twelve of the twenty parameters are listed. printername, timezoneid, the label
            /// printer endpoint parameters and the last-update stamps are not, although
            /// labelprinteruseindicator is.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "accessionareaid", "daylightsavingstypeid", "divisioncode", "divisionguid", "divisionname", "facilityguid", "invoicetemplatetext", "labelprinteruseindicator", "localsupplierguid", "lockinactivitytimeoutmin", "recordstatuscode", "servicetypeindicator" };


        }
    }
}
