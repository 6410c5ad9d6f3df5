/*
 * Names the rack test invalidation procedure and its five parameters as constants.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InvalidateAntigenTypingRackTest
        {
            public const string StoredProcName = "dbo.spInvalidateAntigenTypingRackTest";
            // Input Only
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string racktestguid = "@racktestguid";
            public const string rowversion = "@rowversion";

            /// <summary>
            /// Required entries are racktestguid and rowversion. The last-update date, function id
            /// and user are the parameters left out.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "racktestguid", "rowversion" };


        }
    }
}
