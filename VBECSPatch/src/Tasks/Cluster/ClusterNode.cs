/*
 * Holds a snapshot of one cluster node's WMI properties, copied once at construction. It can also
 * list the resources that node is currently hosting.
 */
using System;
using System.Collections;
using System.Management;

namespace VBECSPatch.Tasks.Cluster
{
	/// <summary>
	/// Summary description for ClusterNode.
	/// </summary>
	public class ClusterNode: WMIBase
	{
		private string caption_ = string.Empty;
		private string name_ = string.Empty;
		private string PrimaryOwnerContact_ = string.Empty;
		private string PrimaryOwnerName_ = string.Empty;
		/// <summary>
		/// Raw WMI state value, exposed unchanged through State.
		/// </summary>
		private uint state_ = 0;
		private string status_ = string.Empty;

		public ClusterNode( ManagementObject mobject )
		{
			caption_ = mobject["Caption"] as string;
			name_ = mobject["Name"] as string;
			PrimaryOwnerContact_ = mobject["PrimaryOwnerContact"] as string;
			PrimaryOwnerName_ = mobject["PrimaryOwnerName"] as string;
			state_ = (uint)mobject["State"];
			status_ = mobject["Status"] as string;		
		}

		public override string ToString(){ return name_; }

		#region Properties
		public string Name { get { return name_; } }
		public uint State { get { return state_; } }
		#endregion

		public string [] GetNodeResources()
		{
			// The scope is built from the node's own name, so this queries the node machine
			// directly instead of going through the cluster name.
			ManagementScope scope = get_scope( "\\\\" + name_ + "\\root\\mscluster" );
			string where_str = @"Select * From MSCluster_NodeToActiveResource where GroupComponent=""MSCluster_Node.Name='" + name_ + @"'""";
			SelectQuery query = new SelectQuery( where_str );
			ManagementObjectSearcher searcher = new ManagementObjectSearcher( scope , query );
			ManagementObjectCollection objects = searcher.Get();

			ArrayList list = new ArrayList();
			// Each PartComponent reference is reduced to the bare resource name, and no rows gives
			// an empty array.
			foreach( ManagementObject mo in objects )
				list.Add( parse_property_value( mo["PartComponent"] as string ) );

			return list.ToArray( typeof( String ) ) as string[];
		}
	}
}
