/*
 * Creates a named resource in a cluster group, and skips creation when a resource of that name
 * already exists, so repeated runs do not fail. The base task opens the group and hands it to
 * do_execute_task.
 */
using NAnt.Core;
using NAnt.Core.Attributes;

namespace VBECSPatch.Tasks
{
    [TaskName("ClusterCreateResource")]
    public class ClusterCreateResource : ClusterVBECSManagerTask
    {
        public ClusterCreateResource()
        {
            keep_ref_ = true;
        }

        [StringValidator(AllowEmpty = false)]
        [TaskAttribute("rname", Required = true)]
        public string ResourceName
        {
            get { return resource_name_; }
            set { resource_name_ = value; }
        }

        #region Override implementation of ClusterAbstractTask

        protected override void do_execute_task(Cluster.ClusterGroup group)
        {
            // The existence check comes first: a resource that is already present only logs
            // Code_1012 and returns without error.
            if (group.DoesResourceExist(resource_name_)) {
                Log(Level.Info, VBECSPatch.Utils.ResourcesUtils.GetString("Code_1012"), resource_name_);
                return;
            }
            group.CreateResource(resource_name_, service_name_);
        }

        #endregion Override implementation of ClusterAbstractTask

        #region helper data members
        private string service_name_ = string.Empty;
        private string resource_name_ = string.Empty;
        #endregion helper data members
    }
}
