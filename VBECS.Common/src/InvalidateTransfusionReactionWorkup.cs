/*
 * Holds the procedure name and six parameter names for invalidating a transfusion reaction workup.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InvalidateTransfusionReactionWorkup
        {
            public const string StoredProcName = "dbo.spInvalidateTransfusionReactionWorkup";
            // Input Only
            public const string divisioncode = "@divisioncode";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string patienttransfusionreactionguid = "@patienttransfusionreactionguid";
            public const string rowversion = "@rowversion";

            /// <summary>
            /// The division, reaction guid and rowversion are listed, and the last-update date,
            /// function id and user are not. Each entry is a field name and carries no "@".
            /// </summary>
            public static string[] RequiredParameters = new string[] { "divisioncode", "patienttransfusionreactionguid", "rowversion" };


        }
    }
}
