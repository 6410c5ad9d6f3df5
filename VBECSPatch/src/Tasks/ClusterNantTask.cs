/*
 * Runs the inherited nested NAnt build once per cluster node, passing each node's name through one
 * override property whose name comes from NodeProperty. The passive node's build runs first, and
 * only when VBECS.Patch.PassiveNode is defined. The active node's build always follows and
 * requires VBECS.Patch.ActiveNode.
 */
using System;
using System.Collections;
using Microsoft.Win32;

using NAnt.Core;
using NAnt.Core.Types;
using NAnt.Core.Attributes;
using NAnt.Core.Util;

using VBECSPatch.Utils;

namespace VBECSPatch.Tasks
{
    [TaskName("ClusterNant")]
    public class ClusterNantTask : NAnt.Core.Tasks.NAntTask
    {
        private string node_property_ = null;

        public ClusterNantTask()
        {
        }

        [TaskAttribute("NodeProperty")]
        public string NodeProperty
        {
            get { return node_property_; }
            // An empty attribute value is stored as null, so the lookup below then matches an
            // override whose name is null.
            set { node_property_ = StringUtils.ConvertEmptyToNull(value); }
        }

        protected override void ExecuteTask()
        {
            ArrayList overrides = base.OverrideProperties;
            NAnt.Core.Tasks.PropertyTask property = null;
            foreach (NAnt.Core.Tasks.PropertyTask p in overrides)
            {
                if (p.PropertyName == node_property_)
                {
                    property = p;
                    break;
                }
            }
            // If no override has that name, a new one is appended to the OverrideProperties list.
            // Either way, the same object carries both node values in turn.
            if (property == null)
            {
                property = new NAnt.Core.Tasks.PropertyTask();
                property.PropertyName = node_property_;
                overrides.Add(property);
            }

            // first build passive node 
            if (Project.Properties.Contains("VBECS.Patch.PassiveNode"))
            {
                property.Value = Project.Properties["VBECS.Patch.PassiveNode"];
                base.ExecuteTask();
            }

            // second build active node
            if (!Project.Properties.Contains("VBECS.Patch.ActiveNode"))
            {
                // This check runs after the passive build, so a missing active-node property fails
                // the task after the passive node has already been built.
                throw new NAnt.Core.BuildException(ResourcesUtils.GetString("Code_1020"), Location);
            }

            property.Value = Project.Properties["VBECS.Patch.ActiveNode"];
            base.ExecuteTask();
        }
    }
}
