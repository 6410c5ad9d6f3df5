using NAnt.Core;
using NAnt.Core.Types;
using NAnt.Core.Attributes;

using VBECSPatch.Tasks.Cluster;
using VBECSPatch.Utils;

namespace VBECSPatch.Tasks
{
    [TaskName("ClusterVBECSReboot")]
    public class ClusterVBECSRebootTask : ClusterVBECSManagerTask
    {
        private bool bringon_ = false;

        public ClusterVBECSRebootTask()
        {
            keep_ref_ = true;
        }

        [TaskAttribute("bringon", Required=true)]
        public bool BringOn
        {
            get {return bringon_;}
            set {bringon_ = value;}
        }

        /// <summary>
        /// Does nothing when the group is already in the requested state; a group in the failed
        /// state is forced to the requested state at once.
        /// </summary>
        protected override void do_execute_task(ClusterGroup group)
        {
            Log(Level.Info, "Bring the cluster group [{0}] [{1}]", ClusterGroupName, BringOn ? "online" : "offline");

            // make sure we aren't already in our desired state.
            // Bug fix for [746] We can get the group to rollup online so we need to get more information.
            try  
            {
                // Reading IsOnline can throw for a group in the failed state, so the check is
                // wrapped to catch that case.
                if (BringOn && group.IsOnline)
                {
                    Log(Level.Info, ResourcesUtils.GetString("Code_1025"));
                    return;
                }
            }
            catch (VBECSPatch.Tasks.Cluster.ClusterGroup.GroupInTheFailedStateException)
            {
                // A failed group asked to come online is brought online directly and the normal
                // path below is skipped.
                group.BringOnline();
                return;
            }
            // make sure we aren't already in our desired state.
            // Bug fix for [746] We can get the group to rollup online so we need to get more information. 
            try  
            {
                if (!BringOn && !group.IsOnline)
                {
                    Log(Level.Info, ResourcesUtils.GetString("Code_1026"));
                    return;
                }
            }
            catch (VBECSPatch.Tasks.Cluster.ClusterGroup.GroupInTheFailedStateException)
            {
                // A failed group asked to go offline passes FailOnError so that a shutdown failure
                // honours the task's own setting.
                group.BringOffline(this.FailOnError);
                return;
            }
            if (BringOn)
            {
                group.BringOnline();
            }
            else
            {
                group.BringOffline();
            }
        }
    }
}
