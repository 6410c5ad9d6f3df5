/*
 * Gives the procedure name and eight parameter names for invalidating the blood unit tests of a
 * released ordered unit. The parameters include both inactivate stamps and last-update stamps.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InvalidateBloodUnitTestsForReleasedOrderedUnit
        {
            public const string StoredProcName = "dbo.spInvalidateBloodUnitTestsForReleasedOrderedUnit";
            // Input Only
            public const string bloodunittestguid = "@bloodunittestguid";
            /// <summary>
            /// inactivatedate and inactivateuser are both required, unlike the last-update
            /// parameters below them.
            /// </summary>
            public const string inactivatedate = "@inactivatedate";
            public const string inactivateuser = "@inactivateuser";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string rowversion = "@rowversion";
            public const string testcomments = "@testcomments";

            /// <summary>
            /// Five entries, including testcomments, and only the three last-update stamps are left
            /// out.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "bloodunittestguid", "inactivatedate", "inactivateuser", "rowversion", "testcomments" };


        }
    }
}
