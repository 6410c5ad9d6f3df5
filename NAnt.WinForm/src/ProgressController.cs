/*
 * Tracks build progress against a tree of checkpoints and passes events on to registered progress
 * items. Each added item is initialized with the controller's checkpoint array, start events
 * select the current top-level checkpoint, and finish events find the first unprocessed matching
 * node in the tree, notify all items, then mark that node processed.
 */
using System.Collections;

namespace NAnt.WinForm
{
    public class ProgressController
    {
        private ArrayList items_ = new ArrayList();
        private CheckPoint current_check_point_ = null;
        private CheckPoint[] check_points_ = null;

        public ProgressController(string action_id, CheckPoint[] check_points)
        {
            var points = new ArrayList();

            // Only the array is copied; the checkpoint objects themselves are shared with the
            // caller.
            foreach(SubCheckPoint pt in check_points)
                points.Add(pt);

            check_points_ = points.ToArray(typeof(CheckPoint)) as CheckPoint[];
        }

        public void AddItem(IProgressableItem item)
        {
            item.Init(check_points_);
            items_.Add(item);
        }

        public void OnActionStarted(string sender_name)
        {
            if(sender_name == null)
                return;

            foreach(CheckPoint check_point in check_points_)
            {
                // There is no break, so if several top-level checkpoints share an ID, the last one
                // wins.
                if(check_point.ID == sender_name)
                {
                    current_check_point_ = check_point;
                }
            }
        }

        public void OnActionFinished(string sender_name)
        {
            if(sender_name == null)
                return;
            SubCheckPoint node = find_node(sender_name, check_points_);
            if(node == null)
                return;
            foreach(IProgressableItem item in items_)
            {
                // Finishing the current checkpoint itself clears it, so items receive a bare ID,
                // e.g. "compile"; a node finished inside a current checkpoint "build" is reported
                // as "build|compile".
                if(current_check_point_ != null)
                    if(current_check_point_.ID == node.ID)
                        current_check_point_ = null;
                item.OnActionFinished(
                current_check_point_ != null ?
                (current_check_point_.ID + "|" + node.ID) : node.ID);
            }
            // Marking the node processed makes a repeated ID match the next unprocessed node on
            // later calls.
            node.Processed = true;
        }

        public void OnBuildFinished(bool success)
        {
            foreach(IProgressableItem item in items_)
                item.OnBuildFinished(success);
        }

        private SubCheckPoint find_node(string id, SubCheckPoint[] points)
        {
            SubCheckPoint point;
            foreach(SubCheckPoint test_point in points)
            {
                // The search is depth-first and tests a node before its sub-points.
                if(test_point.ID == id && ! test_point.Processed)
                    return test_point;
                if(test_point is CheckPoint
                && ((CheckPoint)test_point).SubPoints != null)
                {
                    point = find_node(id, ((CheckPoint)test_point).SubPoints);
                    if(point != null) return point;
                }
            }
            return null;
        }
    }
}
