/*
 * Names the pending ordered component check procedure and its two parameters.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class IsOrderedComponentPending
        {
            public const string StoredProcName = "dbo.spIsOrderedComponentPending";
            // Input Only
            public const string componentclassid = "@componentclassid";
            public const string divisioncode = "@divisioncode";

            /// <summary>
            /// componentclassid is left out, so divisioncode is the only required entry.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "divisioncode" };


        }
    }
}
