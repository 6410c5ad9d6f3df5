/*
 * Supplies the workload process insert procedure name and twelve parameter names reached through
 * VbecsStoredProcs.InsertWorkLoadProcess, each equal to the field name with an "@" prefix.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InsertWorkLoadProcess
        {
            public const string StoredProcName = "dbo.spInsertWorkLoadProcess";
            // Input Only
            public const string assigneddate = "@assigneddate";
            public const string divisioncode = "@divisioncode";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string recordstatuscode = "@recordstatuscode";
            /// <summary>
            /// assigneddate and unassigneddate are both outside the required list.
            /// </summary>
            public const string unassigneddate = "@unassigneddate";
            public const string vbecsprocessid = "@vbecsprocessid";
            public const string weightmultiplier = "@weightmultiplier";
            public const string workloadcode = "@workloadcode";
            public const string workloadprocedure = "@workloadprocedure";
            public const string workloadprocessguid = "@workloadprocessguid";

            /// <summary>
            /// Six entries, keyed by workloadprocessguid. recordstatuscode is not listed, although
            /// it is required in several other insert groups in this document.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "divisioncode", "vbecsprocessid", "weightmultiplier", "workloadcode", "workloadprocedure", "workloadprocessguid" };


        }
    }
}
