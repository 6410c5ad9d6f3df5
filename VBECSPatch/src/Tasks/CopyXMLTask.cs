/*
 * Copies files listed in an XML mapping file from one directory into per-file subdirectories of
 * another. ExecuteTask deserializes the XML into VBFile entries and turns each one into a
 * target-to-source pair in FileCopyMap. DoFileOperations then walks that map, creating missing
 * target directories and overwriting existing files. Each source path is fromdir plus the file
 * name; each target path is todir plus the entry's dir plus the name.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Specialized;
using NAnt.Core;
using NAnt.Core.Attributes;
using NAnt.Core.Util;
using System.Globalization;

using VBECSPatch.Utils;

namespace VBECSPatch.Tasks
{
	/// <summary>
	/// Copy XML files
	/// </summary>
	[TaskName("CopyXML")]
	public class CopyXMLTask : Task
	{
        /// <summary>
        /// Although these attributes are optional, DeserializeArray and ExecuteTask read all three,
        /// so a run needs each of them set.
        /// </summary>
        private FileInfo _xml_file;
        private DirectoryInfo _to_dir;
        private DirectoryInfo _from_dir;
        private Hashtable    _fileCopyMap;

        /// <summary>
        /// The expected XML has a files root holding repeated file elements, each with name and dir
        /// child elements.
        /// </summary>
        [XmlRootAttribute("files")]
        public class VBFilesContainer
        {
            [XmlElementAttribute("file")]
            public VBFile[] items = null;
        }

        public class VBFile
        {
            private string _name;
            private string _dir;

            [XmlElementAttribute("name")]
            public string Name{get{return _name;} set{_name = value;}}

            [XmlElementAttribute("dir")]
            public string Dir{get{return _dir;} set{_dir = value;}}
        }

        /// <summary>
        /// XML File for the Mapping of each VBFile
        /// </summary>
        [TaskAttribute("xmlfile", Required=false)]
        public virtual FileInfo XMLFile
        {
            get { return _xml_file; }
            set { _xml_file = value; }
        }

        /// <summary>
        /// Directory to copy files to.
        /// </summary>
        [TaskAttribute("todir", Required=false)]
        public virtual DirectoryInfo ToDirectory
        {
            get { return _to_dir; }
            set { _to_dir = value; }
        }

        /// <summary>
        /// Directory to copy files from.
        /// </summary>
        [TaskAttribute("fromdir", Required=false)]
        public virtual DirectoryInfo FromDirectory
        {
            get { return _from_dir; }
            set { _from_dir = value; }
        }

        protected Hashtable FileCopyMap
        {
            get 
            { 
                return _fileCopyMap; 
            }
        }

        private VBFile[] DeserializeArray()
        {
            // Determine whether file exists
            if (!XMLFile.Exists) 
            {
                // A missing mapping file stops the build before any copying starts.
                throw new BuildException(
                    string.Format(CultureInfo.InvariantCulture,
                    ResourcesUtils.GetString("Code_1027"), 
                    XMLFile.FullName),Location);
            }

            XmlSerializer ser = new XmlSerializer(typeof(System.Collections.ArrayList));

            VBFilesContainer files_custom_container = null;
            TextReader reader = new StreamReader(XMLFile.FullName);
            try
            {
                XmlSerializer custom_ser = new XmlSerializer(typeof(VBFilesContainer));
                files_custom_container = custom_ser.Deserialize(reader) as VBFilesContainer;
            }
            finally
            {
                // The reader is closed in the finally block even when the XML cannot be
                // deserialized.
                if (reader != null) (reader as IDisposable).Dispose();
            }

            if (files_custom_container == null)
            {
                throw new BuildException(string.Format(
                    CultureInfo.InvariantCulture,
                    ResourcesUtils.GetString("Code_1028"), 
                    XMLFile.FullName), Location);
            }

            return files_custom_container.items;
        }

        /// <summary>
        /// constructor.
        /// </summary>
        public CopyXMLTask()
        {
            // Keys ignore case, so two entries whose target paths differ only in letter case
            // collapse into one, and the later entry's source wins.
            _fileCopyMap = CollectionsUtil.CreateCaseInsensitiveHashtable();
        }       

        protected override void ExecuteTask()
        {
            VBFile[] arrFiles = DeserializeArray();

            foreach( VBFile file in arrFiles )
            {
                // For example, fromdir C:\src, todir C:\out, name a.dll and dir bin give source
                // C:\src\a.dll and target C:\out\bin\a.dll; the source path does not use dir.
                string sSource = Path.Combine( FromDirectory.FullName, file.Name );
                string sTarget = Path.Combine( ToDirectory.FullName, Path.Combine( file.Dir, file.Name ) );

                // Assigning through the indexer rather than Add lets a repeated target overwrite
                // the earlier source instead of throwing.
                FileCopyMap[sTarget] = sSource;
            }

            DoFileOperations();
        }

		protected virtual void DoFileOperations() 
        {
            int fileCount = FileCopyMap.Count;
            // The summary line is logged when there is at least one file or Verbose is on; three
            // files log "Copying 3 files", and one logs "Copying 1 file".
            if (fileCount > 0 || Verbose) 
            {
                Log(Level.Info, "Copying {0} file{1} to '{2}'.", fileCount, fileCount != 1 ? "s" : "", ToDirectory);
            }

                
                // Hashtable enumeration does not follow the XML order, so files are copied in no
                // particular sequence.
                foreach (DictionaryEntry fileCopyEntry in FileCopyMap) 
                {
                    string toFile = (string) fileCopyEntry.Key;
                    string fromFile = (string) fileCopyEntry.Value;
                    
                    // Only exactly equal path strings count as a self-copy here; this comparison
                    // is case-sensitive even though the map keys are not.
                    if (fromFile == toFile) 
                    {
                        Log(Level.Verbose, "Skipping self-copy of '{0}'.", fromFile);
                        continue;
                    }

                    try 
                    {
                        Log(Level.Verbose, "Copying '{0}' to '{1}'.", fromFile, toFile);
                        
                        string toDir = Path.GetDirectoryName(toFile);
                        if (!Directory.Exists(toDir)) 
                        {
                            // CreateDirectory also creates any missing parent directories of the
                            // target.
                            Directory.CreateDirectory(toDir);
                            Log(Level.Verbose, "Created directory '{0}'.", toDir);
                        }
                        
                        File.Copy(fromFile, toFile, true);
                    } 
                    catch (Exception ex) 
                    {
                        // Any failure in directory creation or copying becomes a BuildException,
                        // with the original exception as its inner exception. This ends the loop,
                        // and files already copied stay in place.
                        throw new BuildException(string.Format(
                            CultureInfo.InvariantCulture,
                            ResourcesUtils.GetString("Code_1047"), 
                            fromFile, 
                            toFile), Location, ex);
                    }
                }
		}
	}
}
