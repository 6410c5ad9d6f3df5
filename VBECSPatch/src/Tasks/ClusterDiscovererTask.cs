/*
 * Works out which node of a two-node cluster is active and which is passive, and publishes their
 * names as NAnt properties. A ClusterDiscoverer lists the nodes, and the node whose
 * GetNodeResources list is non-empty is taken as active. Exactly one node must own resources, or
 * the build fails. The property names come from the active_node and passive_node attributes.
 * Discovery errors are turned into BuildException, and one WMI error and one COM error code are
 * reported as "NotACluster".
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using VBECSPatch.Tasks.Cluster;
using NAnt.Core;
using NAnt.Core.Attributes;

namespace VBECSPatch.Tasks
{
    [TaskName("ClusterDisc")]
    public class ClusterDiscovererTask : NAnt.Core.Task
    {
        [TaskAttribute("cluster", Required = true)]
        [StringValidator(AllowEmpty = false)]
        public string ClusterName
        {
            get { return cluster_name_; }
            set { cluster_name_ = value; }
        }

        /// <summary>
        /// The value is the name of the property that will receive the active node's name, not a
        /// node name itself.
        /// </summary>
        [TaskAttribute("active_node", Required = true)]
        [StringValidator(AllowEmpty = false)]
        public string ActiveNodeName
        {
            get { return active_node_name_; }
            set { active_node_name_ = value; }
        }

        [TaskAttribute("passive_node", Required = true)]
        [StringValidator(AllowEmpty = false)]
        public string PassiveNodeName
        {
            get { return passive_node_name_; }
            set { passive_node_name_ = value; }
        }

        #region Override implementation of Task

        protected override void ExecuteTask()
        {
            Log(Level.Info, VBECSPatch.Utils.ResourcesUtils.GetString("Code_1014"), cluster_name_);

            ClusterDiscoverer disc = new ClusterDiscoverer(cluster_name_);
            try
            {
                ClusterNode[] nodes = disc.GetNodes();
                // Only two-node clusters are handled; any other count fails with Code_1015, which
                // shows the count found.
                if (nodes.Length != 2) 
                    throw new BuildException(
                        string.Format(VBECSPatch.Utils.ResourcesUtils.GetString("Code_1015"),nodes.Length));
                string[] resource_names1 = nodes[0].GetNodeResources();
                // Roles are decided from nodes[0] alone: with no resources it is passive and
                // nodes[1] is active; otherwise nodes[0] is active.
                if (resource_names1.Length == 0)
                {
                    passive_node_ = nodes[0];
                    active_node_ = nodes[1];
                }
                else
                {
                    passive_node_ = nodes[1];
                    active_node_ = nodes[0];
                }
                // Checks the other node as well. If both nodes have no resources (Code_1016) or
                // both own resources (Code_1017), the roles are ambiguous and the task fails. For
                // example, 0 and 3 resources make nodes[1] active, and 2 and 0 make nodes[0]
                // active.
                if ((resource_names1.Length == 0) && (active_node_.GetNodeResources().Length == 0))
                    throw new BuildException(VBECSPatch.Utils.ResourcesUtils.GetString("Code_1016"));
                if ((resource_names1.Length != 0) && (passive_node_.GetNodeResources().Length != 0))
                    throw new BuildException(VBECSPatch.Utils.ResourcesUtils.GetString("Code_1017"));
                Log(Level.Verbose, string.Format(VBECSPatch.Utils.ResourcesUtils.GetString("Code_1018"),
                    cluster_name_, active_node_, passive_node_));

                // For example, with active_node="primary", ${primary} afterwards holds the active
                // node's name.
                Properties[PassiveNodeName] = passive_node_.Name;
                Properties[ActiveNodeName] = active_node_.Name;
            }
            catch(BuildException)
            {
                // BuildExceptions are rethrown unchanged so that the general Exception handler
                // below does not wrap the ones already thrown above.
                throw;
            }
            catch (ManagementException managment_ex)
            {
                // An invalid WMI namespace is reported as NotACluster; all other management errors
                // are wrapped with Code_1019.
                if (managment_ex.ErrorCode == ManagementStatus.InvalidNamespace)
                    throw new BuildException("NotACluster", Location, managment_ex);
                throw new BuildException(
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    VBECSPatch.Utils.ResourcesUtils.GetString("Code_1019"), managment_ex.Message),
                    Location, managment_ex);

            }
            catch(COMException com_ex)
            {
                // This specific COM error code is also reported as NotACluster; all other COM
                // errors are wrapped with Code_1019.
                if (com_ex.ErrorCode == -2147023143)
                    throw new BuildException("NotACluster", com_ex);
                throw new BuildException(
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    VBECSPatch.Utils.ResourcesUtils.GetString("Code_1019"), com_ex.Message),
                    Location, com_ex);
            }
            catch (Exception normal_ex)
            {
                throw new BuildException(
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    VBECSPatch.Utils.ResourcesUtils.GetString("Code_1019"), normal_ex.Message),
                    Location, normal_ex);
            }
        }

        #endregion Override implementation of Task

        #region helper data members
        private string cluster_name_ = string.Empty;
        private Cluster.ClusterNode passive_node_ = null;
        private Cluster.ClusterNode active_node_ = null;
        private string active_node_name_ = null;
        private string passive_node_name_ = null;
        #endregion helper data members        
    }
}
