/*
 * Deletes a whole cluster group by cluster and group name through the static ClusterGroup.Delete,
 * and does not use the group object that the base task opened.
 */
using NAnt.Core.Attributes;
using VBECSPatch.Tasks.Cluster;

namespace VBECSPatch.Tasks
{
    [TaskName("ClusterDeleteGroup")]
    public class ClusterDeleteGroup : ClusterVBECSManagerTask
    {
        public ClusterDeleteGroup()
        {
            keep_ref_ = true;
        }

        protected override void do_execute_task(Cluster.ClusterGroup group)
        {
            ClusterGroup.Delete(ClusterName, ClusterGroupName);
        }
    }
}
