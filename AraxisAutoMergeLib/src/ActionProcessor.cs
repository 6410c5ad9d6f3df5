namespace AraxisAutoMergeLib
{
    /// <summary>
    /// Abstract class for action processor besed on facory pattern
    /// </summary>
    public abstract class ActionProcessor
    {
        /// <summary>
        /// An default and required virtual function for implementation in concrete classes
        /// </summary>
        protected abstract void do_execute();

        /// <summary>
        /// Holds the name given at construction; it is what do_description returns unless a
        /// concrete class overrides it.
        /// </summary>
        private string name_ = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name of the concrete action</param>
        public ActionProcessor(string name) { name_ = name; }

        /// <summary>
        /// Returns description of the concrete action for log socket
        /// </summary>
        /// <returns>Returns description of the concrete action</returns>
        public string GetDescription() { return do_description(); }

        /// <summary>
        /// Executes concrete action
        /// </summary>
        public virtual void Execute() { do_execute(); }

        /// <summary>
        /// Virtual function returning description of the concrete action
        /// </summary>
        /// <returns>Returns description of the concrete action by default</returns>
        protected virtual string do_description() { return name_; }
    }
}
