/*
 * Holds the workload cache insert procedure name and six parameter names.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InsertWorkloadCache
        {
            public const string StoredProcName = "dbo.spInsertWorkloadCache";
            // Input Only
            public const string code_id = "@code_id";
            public const string cost = "@cost";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lmip = "@lmip";
            public const string procedure = "@procedure";
            public const string weightmultiplier = "@weightmultiplier";

            /// <summary>
            /// Five of the six are listed, and lastupdatedate is the only one left out. This group
            /// has no last-update user or function id parameter.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "code_id", "cost", "lmip", "procedure", "weightmultiplier" };


        }
    }
}
