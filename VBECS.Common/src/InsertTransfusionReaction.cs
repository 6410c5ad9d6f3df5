/*
 * Names the transfusion reaction insert procedure and its ten parameters as constants reached
 * through VbecsStoredProcs.InsertTransfusionReaction.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InsertTransfusionReaction
        {
            public const string StoredProcName = "dbo.spInsertTransfusionReaction";
            // Input Only
            public const string bagclericalchecksokindicator = "@bagclericalchecksokindicator";
            public const string baghemolysisinspectioncode = "@baghemolysisinspectioncode";
            public const string bagreturnedindicator = "@bagreturnedindicator";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string patienttransfusionguid = "@patienttransfusionguid";
            /// <summary>
            /// Two separate keys are carried, patienttransfusionreactionguid here and
            /// transfusionreactionguid below, and both are listed as required.
            /// </summary>
            public const string patienttransfusionreactionguid = "@patienttransfusionreactionguid";
            public const string tagnotscannedindicator = "@tagnotscannedindicator";
            public const string transfusionreactionguid = "@transfusionreactionguid";

            /// <summary>
            /// bagclericalchecksokindicator, baghemolysisinspectioncode, tagnotscannedindicator and
            /// the three last-update stamps are not in this list. Only bagreturnedindicator among
            /// the bag fields is.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "bagreturnedindicator", "patienttransfusionguid", "patienttransfusionreactionguid", "transfusionreactionguid" };


        }
    }
}
