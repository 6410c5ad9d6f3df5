using System;
using System.Xml;

namespace AraxisAutoMergeLib
{
    /// <summary>
    /// Implements logic for merge task instance creation.
    /// Creates new concrete merge task instance depending on task type
    /// </summary>
    public class MergeTask: ActionProcessor
    {
        /// <summary>
        /// Set by the constructor on every successful path, so do_execute and do_description always
        /// have a task to forward to.
        /// </summary>
        private BaseMergeTask inner_task_ = null;

        /// <summary>
        /// Controller construxtors. Creates necessary concrete type of merge task depending on task type
        /// </summary>
        /// <param name="node">Input xml node for concrete object</param>
        public MergeTask(XmlNode node)
            : base("decorator")
        {
            // The element name is matched exactly and case-sensitively; any other name throws, so
            // a MergeTask never exists without an inner task.
            if (node.Name == "FolderCompareTask")
                inner_task_ = new FolderCompareTask(node);
            else if (node.Name == "FileCompareTask")
                inner_task_ = new FileCompareTask(node);
            else
                throw new ApplicationException(string.Format("Unsupported input comporison type [{0}]",node.Name));
        }

        /// <summary>
        /// Forwards to the inner task's public Execute, so its overrides run unchanged.
        /// </summary>
        protected override void do_execute()
        {
            inner_task_.Execute();
        }

        /// <summary>
        /// Returns the inner task's text, not this object's own name.
        /// </summary>
        protected override string do_description()
        {
            return inner_task_.GetDescription();
        }
    }
}
