using System;
using Merge65;

namespace AraxisAutoMergeLib
{
    public partial class FolderCompareTask
    {
        /// <summary>
        /// Executes folder comparison and generates the report. Marshalling to Araxis communication object is synchronized
        /// </summary>
        protected override void do_execute()
        {
            IApplication app = AraxisApplication;

            lock (app)
            {
                object missing = Type.Missing;

                app.Preferences.Longs["clTopLevelFilesOnly"] = toplevel_files_only_ ? 1 : 0;

                IFolderComparison comparison = app.FolderComparison;
                make_active_dafault_filter(comparison.Filters);

                // The comparison runs asynchronously; the report waits for its complete event.
                comparison.ComparisonComplete += FolderComparison_ComparisonComplete;
                try
                {
                    comparison.Compare(source_folder_, target_folder_, missing);
                    job_complete_event_.WaitOne();
                }
                finally
                {
                    comparison.ComparisonComplete -= FolderComparison_ComparisonComplete;
                }

                comparison.Report("html", LineEndingStyle.lesCurrent, report_file_name_);
            }
        }
    }
}
