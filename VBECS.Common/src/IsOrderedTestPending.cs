/*
 * Names the pending-test check procedure and its single parameter. The field and value use
 * camelCase divisionCode, and the required entry matches that casing.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class IsOrderedTestPending
        {
            public const string StoredProcName = "dbo.spIsOrderedTestPending";
            // Input Only
            public const string divisionCode = "@divisionCode";

            public static string[] RequiredParameters = new string[] { "divisionCode" };


        }
    }
}
