/*
 * Deletes a named resource from a cluster group, mirroring the create task: the base task opens
 * the group, and a missing resource is not an error.
 */
using NAnt.Core;
using NAnt.Core.Attributes;

namespace VBECSPatch.Tasks
{
    [TaskName("ClusterDeleteResource")]
    public class ClusterDeleteResource : ClusterVBECSManagerTask
    {
        public ClusterDeleteResource()
        {
            // This is set before ExecuteTask runs, because the base task passes keep_ref_ to the
            // ClusterGroup constructor.
            keep_ref_ = true;
        }

        [TaskAttribute("rname", Required = true)]
        [StringValidator(AllowEmpty = false)]
        public string ResourceName
        {
            get { return resource_name_; }
            set { resource_name_ = value; }
        }

        #region Override implementation of ClusterAbstractTask

        protected override void do_execute_task(Cluster.ClusterGroup group)
        {
            // When the resource is absent, Code_1013 is logged and the task returns, so deleting
            // the same resource twice still succeeds.
            if (!group.DoesResourceExist(resource_name_)) {
                Log(Level.Info, VBECSPatch.Utils.ResourcesUtils.GetString("Code_1013"), resource_name_);
                return;
            }
            group.DeleteResource(resource_name_);
        }

        #endregion Override implementation of ClusterAbstractTask

        #region helper data fields
        private string resource_name_ = string.Empty;
        #endregion helper data fields
    }
}
