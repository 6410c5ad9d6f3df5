/*
 * Holds the procedure name and five parameter names for invalidating an antigen-typing rack lot.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InvalidateAntigenTypingRackLot
        {
            public const string StoredProcName = "dbo.spInvalidateAntigenTypingRackLot";
            // Input Only
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string racklotguid = "@racklotguid";
            public const string rowversion = "@rowversion";

            /// <summary>
            /// racklotguid and rowversion are required, and the three last-update stamps are not
            /// listed. Entries match field names rather than "@" values.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "racklotguid", "rowversion" };


        }
    }
}
