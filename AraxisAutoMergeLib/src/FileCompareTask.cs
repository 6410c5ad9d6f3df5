using System;
using System.IO;
using System.Xml;
using Merge65;

namespace AraxisAutoMergeLib
{
    /// <summary>
    /// Class implements file comparison and report generation
    /// </summary>
    public class FileCompareTask : BaseMergeTask
    {
        /// <summary>
        /// Path to the of the soure object
        /// </summary>
        private string source_file_ = string.Empty;

        /// <summary>
        /// Path to the of the target object
        /// </summary>
        private string target_file_ = string.Empty;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="report_file_name">Path to the merge report file</param>
        /// <param name="base_directory">Path to the base directory</param>
        /// <param name="source_file">Path to the source file object</param>
        /// <param name="target_file">Path to the target file object</param>
        public FileCompareTask(string report_file_name, string base_directory,
            string source_file, string target_file)
            : base("FolderCompareTask",report_file_name, base_directory)
        {
            // Unlike the XML constructor, this one stores the paths as given, with no rooting and
            // no existence check.
            source_file_ = source_file;
            target_file_ = target_file;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="node">Input xml node</param>
        public FileCompareTask(XmlNode node)
            : base(node,"FolderCompareTask")
        {
            // An absent element and an empty element both end up as the empty string and are
            // rejected below.
            source_file_ = node["SourceFile"] == null ? string.Empty : node["SourceFile"].InnerText;
            target_file_ = node["TargetFile"] == null ? string.Empty : node["TargetFile"].InnerText;

            if (source_file_ == string.Empty)
                throw new ApplicationException("No SourceFile was specified");
            // The path is rooted before the existence check, so the check and the error message
            // both use the resolved path.
            source_file_ = get_rooted_path(source_file_);
            if (!new FileInfo(source_file_).Exists)
                throw new ApplicationException(string.Format("SourceFile [{0}] doesn't exists", source_file_));

            if (target_file_ == string.Empty)
                throw new ApplicationException("No TargetFile was specified");
            target_file_ = get_rooted_path(target_file_);
            if (!new FileInfo(target_file_).Exists)
                throw new ApplicationException(string.Format("TargetFile [{0}] doesn't exists", target_file_));
        }

        /// <summary>
        /// Returns description of concrete action
        /// </summary>
        /// <returns>Returns action description</returns>
        protected override string do_description()
        {
            return string.Format("Perform file comarison for next files:\n  [{0}]\n  [{1}]\nnext report file will be generated:\n  [{2}]",
                source_file_, target_file_, report_file_name_);
        }

        /// <summary>
        /// Executes file comparison and generates the report. Marshalling to Araxis communication object is synchronized
        /// </summary>
        protected override void do_execute()
        {
            IApplication app = AraxisApplication;

            // Locks on the shared application object, so comparisons on different threads cannot
            // mix Compare and Report calls on the one FileComparison.
            lock (app)
            {
                // Type.Missing leaves the optional third Compare argument at its default.
                object missing = Type.Missing;

                IFileComparison comparison = app.FileComparison;
                
                comparison.Compare(source_file_, target_file_, missing);

                // The report is written as HTML to the already rooted report path; Compare must
                // run first, because the report describes the last comparison.
                comparison.Report("html", LineEndingStyle.lesCurrent, report_file_name_);
            }
        }
    }
}
