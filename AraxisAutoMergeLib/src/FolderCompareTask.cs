using System;
using System.Xml;
using System.IO;
using System.Threading;
using Merge65;

namespace AraxisAutoMergeLib
{
    /// <summary>
    /// Class implements floder comparison and report generation
    /// </summary>
    public partial class FolderCompareTask:BaseMergeTask
    {
        /// <summary>
        /// Path to the of the soure object
        /// </summary>
        private string source_folder_ = string.Empty;

        /// <summary>
        /// Path to the of the target object
        /// </summary>
        private string target_folder_ = string.Empty;

        /// <summary>
        /// The property signifies that only top level files should pass comparison rather than subfolders also.
        /// False by default.
        /// </summary>
        private bool toplevel_files_only_ = false;

        /// <summary>
        /// Synchronization object. Comparison complete event leads to set this even marker
        /// </summary>
        private ManualResetEvent job_complete_event_ = new ManualResetEvent(false);

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="report_file_name">Path to the merge report file</param>
        /// <param name="base_directory">Path to the base directory</param>
        /// <param name="source_folder">Path to the source folder object</param>
        /// <param name="target_folder">Path to the target folder object</param>
        /// <param name="toplevel_files_only">TopLevelFilesOnly property</param>
        public FolderCompareTask(string report_file_name, string base_directory,
            string source_folder, string target_folder, bool toplevel_files_only)
            : base("FolderCompareTask",report_file_name, base_directory)
        {
            // Paths are stored raw here, with no rooting or directory check, unlike the XML
            // constructor.
            source_folder_ = source_folder;
            target_folder_ = target_folder;
            toplevel_files_only_ = toplevel_files_only;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="node">Input xml node</param>
        public FolderCompareTask(XmlNode node)
            : base(node,"FolderCompareTask")
        {
            source_folder_ = node["SourceFolder"] == null ? string.Empty : node["SourceFolder"].InnerText;
            target_folder_ = node["TargetFolder"] == null ? string.Empty : node["TargetFolder"].InnerText;

            if (source_folder_ == string.Empty)
                throw new ApplicationException("No SourceFolder was specified");
            // Resolved against basedir first, so Directory.Exists and the error message see the
            // final path.
            source_folder_ = get_rooted_path(source_folder_);
            if (!Directory.Exists(source_folder_))
                throw new ApplicationException(string.Format("SourceFolder [{0}] doesn't exists", source_folder_));

            if (target_folder_ == string.Empty)
                throw new ApplicationException("No TargetFolder was specified");
            target_folder_ = get_rooted_path(target_folder_);
            if (!Directory.Exists(target_folder_))
                throw new ApplicationException(string.Format("TargetFolder [{0}] doesn't exists", target_folder_));

            // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - 
            // optional TopLevelFilesOnly attribute
            XmlAttributeCollection attrs = node.Attributes;
            // bool.Parse accepts only "True"/"False" in any case, with no surrounding text; any
            // other value such as "1" or "yes" throws FormatException and stops construction.
            if (attrs["TopLevelFilesOnly"]!= null) toplevel_files_only_ = bool.Parse(attrs["TopLevelFilesOnly"].InnerText);

        }

        /// <summary>
        /// Returns description of concrete action
        /// </summary>
        /// <returns>Returns action description</returns>
        protected override string do_description()
        {
            return string.Format("Perform folder comarison for next folders:\n  [{0}]\n  [{1}]\nnext report file will be generated:\n  [{2}]",
                source_folder_, target_folder_, report_file_name_);
        }

        /// <summary>
        /// Assign direct comparison filter type to execute comparison
        /// </summary>
        private void make_active_dafault_filter(Filters filters)
        {
            // Filters are matched by exact, case-sensitive name; the first one named "Default" is
            // activated and the search stops.
            for (int i = 0; i < filters.Count; i++)
                if (filters[i].Name == "Default")
                {
                    filters.MakeActive(i);
                    return;
                }

            // Reached only when no filter has that name, so the comparison never runs with
            // whatever filter happened to be active.
            throw new ApplicationException("'Default' filter wasn't found");            
        }

        /// <summary>
        /// Comparison complete event.  Checks comparison complete status and sets syncronization marker event
        /// </summary>
        /// <param name="nResult">Comparison status</param>
        void FolderComparison_ComparisonComplete(FolderComparisonResult nResult)
        {
            // Any result other than fcrComplete throws before the event is set, so the waiter is
            // never released for a failed comparison.
            if(nResult != FolderComparisonResult.fcrComplete)
                throw new ApplicationException(string.Format("Error occured during comparison [{0}]", nResult.ToString()));
            // The event is manual-reset and created unsignalled; once set it stays set for the
            // lifetime of this task instance.
            job_complete_event_.Set();
        }
    }
}
