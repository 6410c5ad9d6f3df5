/*
 * Gives the procedure name and five parameter names for invalidating a blood unit antigen-typing
 * test.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InvalidateAntigenTypingBloodUnitTest
        {
            public const string StoredProcName = "dbo.spInvalidateAntigenTypingBloodUnitTest";
            // Input Only
            public const string bloodunittestguid = "@bloodunittestguid";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string rowversion = "@rowversion";

            /// <summary>
            /// bloodunittestguid and rowversion are the two required entries, and the last-update
            /// date, function id and user are outside the list.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "bloodunittestguid", "rowversion" };


        }
    }
}
