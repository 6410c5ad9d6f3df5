/*
 * Base class for cluster group tasks. ExecuteTask opens the group named by the cluster and
 * group_name attributes, passes it to the subclass's do_execute_task, and disposes it afterwards.
 * Subclasses choose the keep_ref_ flag that is handed to the ClusterGroup constructor, and they
 * set it in their own constructors. Failures other than BuildException are wrapped with Code_1021.
 */
using System;
using NAnt.Core;
using NAnt.Core.Attributes;
using VBECSPatch.Tasks.Cluster;

namespace VBECSPatch.Tasks
{
    public abstract class ClusterVBECSManagerTask : Task
    {
        public ClusterVBECSManagerTask()
        {
        }

        [TaskAttribute("cluster", Required = true)]
        [StringValidator(AllowEmpty = false)]
        public string ClusterName
        {
            get { return cluster_name_; }
            set { cluster_name_ = value; }
        }

        [TaskAttribute("group_name", Required = true)]
        [StringValidator(AllowEmpty = false)]
        public string ClusterGroupName
        {
            get { return group_name_; }
            set { group_name_ = value; }
        }

        protected abstract void do_execute_task(ClusterGroup group);

        #region Override implementation of Task

        protected override void ExecuteTask()
        {
            try {
                // The using block disposes the group even when do_execute_task throws.
                using (ClusterGroup group = new ClusterGroup(cluster_name_, group_name_, keep_ref_)) {
                    do_execute_task(group);
                }
            }
            catch (BuildException buildEx) {
                throw buildEx;
            }
            catch (Exception e) {
                // Any other exception becomes a BuildException that carries the task's Location
                // and keeps the original as its inner exception.
                throw new BuildException(
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    VBECSPatch.Utils.ResourcesUtils.GetString("Code_1021"), e.Message),
                    Location, e);
            }
        }

        #endregion Override implementation of Task

        #region helper data members
        private string cluster_name_ = string.Empty;
        private string group_name_ = null;
        protected bool keep_ref_ = false;
        #endregion helper data membeers
    }
}
