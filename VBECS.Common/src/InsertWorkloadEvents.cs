/*
 * Collects the procedure name and seventeen parameter names used to insert a workload event, each
 * a constant of "@" plus the field name. The parameters include separate guid parameters for a
 * blood unit, an ordered component, an ordered test, a patient and a miscellaneous key, next to
 * the event's own guid and its process guid.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InsertWorkloadEvents
        {
            public const string StoredProcName = "dbo.spInsertWorkloadEvents";
            // Input Only
            public const string bloodunitguid = "@bloodunitguid";
            public const string divisioncode = "@divisioncode";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string miscellaneousguid = "@miscellaneousguid";
            public const string orderedcomponentguid = "@orderedcomponentguid";
            public const string orderedtestguid = "@orderedtestguid";
            public const string patientguid = "@patientguid";
            /// <summary>
            /// recordsentindicator is among the required entries.
            /// </summary>
            public const string recordsentindicator = "@recordsentindicator";
            public const string recordstatuscode = "@recordstatuscode";
            public const string vistatechid = "@vistatechid";
            public const string weightmultiplier = "@weightmultiplier";
            public const string workloadeventdate = "@workloadeventdate";
            public const string workloadeventguid = "@workloadeventguid";
            public const string workloadeventstatuscode = "@workloadeventstatuscode";
            public const string workloadprocessguid = "@workloadprocessguid";

            /// <summary>
            /// Eight entries. Of the guid parameters, only workloadeventguid and
            /// workloadprocessguid are listed, and weightmultiplier and the last-update stamps are
            /// also left out.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "divisioncode", "recordsentindicator", "recordstatuscode", "vistatechid", "workloadeventdate", "workloadeventguid", "workloadeventstatuscode", "workloadprocessguid" };


        }
    }
}
