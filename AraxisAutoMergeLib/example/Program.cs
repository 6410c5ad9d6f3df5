using System;
using System.Xml;
using AraxisAutoMergeLib;

namespace AraxisAutoMergeExample
{
    /// <summary>
    /// Builds a MergeTask from each element under the root of the given XML file and runs it.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(args[0]);

            BaseMergeTask.InitAraxisApplication();
            try
            {
                foreach (XmlNode node in doc.DocumentElement.SelectNodes("*"))
                {
                    MergeTask task = new MergeTask(node);
                    Console.WriteLine(task.GetDescription());
                    task.Execute();
                }
            }
            finally
            {
                BaseMergeTask.CloseAraxisApplication();
            }
            return 0;
        }
    }
}
