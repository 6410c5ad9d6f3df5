/*
 * Names the procedure that invalidates an antisera unit antigen-typing test, with its five
 * parameters as string constants.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InvalidateAntigenTypingAntiseraUnitTest
        {
            public const string StoredProcName = "dbo.spInvalidateAntigenTypingAntiseraUnitTest";
            // Input Only
            public const string antiseraunittestguid = "@antiseraunittestguid";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string rowversion = "@rowversion";

            /// <summary>
            /// Only the test guid and rowversion are listed, and the three last-update stamps are
            /// not. Entries are field names without the "@".
            /// </summary>
            public static string[] RequiredParameters = new string[] { "antiseraunittestguid", "rowversion" };


        }
    }
}
