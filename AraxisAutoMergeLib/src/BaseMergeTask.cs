using System;
using System.Linq;
using System.Xml;
using System.IO;
using Merge65;

namespace AraxisAutoMergeLib
{
    /// <summary>
    /// Base class for merge actions. Contains common logic for all merge actions
    /// </summary>
    public abstract class BaseMergeTask:ActionProcessor
    {
        /// <summary>
        /// Static function for cleanup Araxis communication object. Must be called before exit
        /// </summary>
        public static void CloseAraxisApplication()
        {
            // Reading Nested.AraxisApplication here forces creation of the COM object if no task
            // touched it yet, so this check never sees null.
            if (Nested.AraxisApplication != null)
            {
                
                // The top-level-only preference is reset to 0 before closing, so a folder
                // comparison cannot leave it switched on for the next session.
                Nested.AraxisApplication.Preferences.Longs["clTopLevelFilesOnly"] = 0;
                Nested.AraxisApplication.Close();
                
            }
        }

        /// <summary>
        /// Static function for init Araxis communication object. Switches on the clShowFileStamps preference
        /// </summary>
        public static void InitAraxisApplication()
        {
            // Uses Set rather than the indexer; any code that touches the application first
            // triggers the one shared instance.
            Nested.AraxisApplication.Preferences.Longs.Set("clShowFileStamps", 1);
        }

        /// <summary>
        /// Static read-only property for Araxis communication object
        /// Nested class ensures lizy creation and initialization of the ApplicationClass object.
        /// </summary>
        public static IApplication AraxisApplication
        {
            get
            {
                // All tasks share this single instance, so preferences set by one task stay in
                // effect for later ones.
                return Nested.AraxisApplication;
            }
        }

        /// <summary>
        /// Requared attribute name for ReportFile instance
        /// </summary>
        protected string report_file_name_ = string.Empty;

        /// <summary>
        /// Optional attribute name for base directory path
        /// </summary>
        protected string base_directory_ = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Concrete instance name</param>
        /// <param name="report_file_name">Path to the merge report file</param>
        /// <param name="base_directory">Path to the base directory for concrete instance. Will be used as a base dir for relative paths in inner structure definitions</param>
        public BaseMergeTask(string name,string report_file_name,string base_directory)
            : base(name)
        {
            // The base directory must be assigned before validation, because
            // validate_report_file_name resolves the path against it.
            base_directory_ = base_directory;
            report_file_name_ = validate_report_file_name(report_file_name);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node">Input xml node for concrete object</param>
        /// <param name="name">Concrete node name</param>
        public BaseMergeTask(XmlNode node, string name)
            : base(name)
        {
            XmlAttributeCollection attrs = node.Attributes;

            // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - 
            base_directory_ = attrs["basedir"] == null ? string.Empty : attrs["basedir"].InnerText;

            // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - 
            report_file_name_ = node["ReportFile"] == null ? string.Empty : node["ReportFile"].InnerText;
            // A missing ReportFile element ends up here as the empty string and throws, so no task
            // is built without a report path.
            report_file_name_ = validate_report_file_name(report_file_name_);
        }

        /// <summary>
        /// Transforms concrete path to rooted path depending on base directory.
        /// Supports UNC paths.
        /// </summary>
        /// <param name="path">Path to be transformed</param>
        /// <returns>Transformed path</returns>
        protected string get_rooted_path(string path)
        {
            // With no base directory the path is made absolute through the process working
            // directory. Path.Combine returns path unchanged when path is already rooted, e.g.
            // "C:\r.html" ignores the base, while "r.html" becomes base + "\r.html".
            return base_directory_ == string.Empty? Path.GetFullPath(path) : Path.Combine(base_directory_,path);
        }

        /// <summary>
        /// Validates report file insance after read from input xml node.
        /// Additional operations: transformation of the relative pathes to full pathes
        /// </summary>
        /// <param name="report_file_name">Report file path to be validated</param>
        /// <returns>Validated report file path</returns>
        private string validate_report_file_name(string report_file_name)
        {
            // Only the empty string is rejected; whitespace or a path to a missing folder gets
            // through.
            if (report_file_name == string.Empty)
                throw new ApplicationException("No ReportFile was specified");
            report_file_name = get_rooted_path(report_file_name);
            
            FileInfo fi = new FileInfo(report_file_name);
            bool x = fi.Exists;
            return report_file_name;
        }

        /// <summary>
        /// Static readonly field in a nested class: the COM ApplicationClass is created once, on
        /// first access, and never recreated.
        /// </summary>
        class Nested
        {
            /// <summary>
            /// Existance reference to Araxis communication object
            /// </summary>
            internal static readonly IApplication AraxisApplication = new Merge65.ApplicationClass();
        }
    }
}
