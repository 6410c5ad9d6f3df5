/*
 * Reads cluster topology over WMI from the root\mscluster namespace of a named machine. WMIBase
 * supplies the shared steps: it connects a scope, turns connection COM errors into
 * ClusterDiscovererException, and pulls the quoted key value out of a WMI reference string.
 * ClusterDiscoverer uses these steps to list the nodes, copying each into a ClusterNode. It also
 * finds which node hosts a given group or resource through the node-to-active association classes.
 */
using System;
using System.Text;
using System.Management;
using System.Collections;
using System.Text.RegularExpressions;

namespace VBECSPatch.Tasks.Cluster
{
	/// <summary>
	/// Summary description for ClusterDiscoverer.
	/// </summary>
	public class ClusterDiscovererException: ApplicationException
	{
		public ClusterDiscovererException( string message ) : base( message ){}

		public ClusterDiscovererException( string message , Exception ex ) : base( message , ex ){}
	}

	public class WMIBase
	{
		protected ManagementScope get_scope( string scope_path )
		{
			ManagementScope scope = new ManagementScope( scope_path );
			try
			{
				// Connecting eagerly makes an unreachable cluster fail here with Code_1004 instead
				// of at the first query.
				scope.Connect();
			}
			catch( System.Runtime.InteropServices.COMException ex )
			{
				throw new ClusterDiscovererException( VBECSPatch.Utils.ResourcesUtils.GetString("Code_1004") , ex );
			}
			return scope;
		}

		protected string parse_property_value( string in_value )
		{
			// Takes the text after the first =" up to the next quote, so
			// MSCluster_Node.Name="NODE1" yields NODE1. Input without such a quoted value throws.
			Match match = Regex.Match( in_value , @"(?<==\"")[^\""]*" );
			if( !match.Success || match.Captures.Count > 1 )
				throw new ClusterDiscovererException( "Can't resolve value [" + in_value + "]" );
			return match.Captures[ 0 ].Value;
		}
	}

	public class ClusterDiscoverer :  WMIBase
	{
		private string cluster_name_ = string.Empty;

		public ClusterDiscoverer( string cluster_name ) { cluster_name_ = cluster_name; }

		public ClusterNode[] GetNodes()
		{
			ManagementScope scope = get_scope( "\\\\" + cluster_name_ + "\\root\\mscluster" );
			SelectQuery query = new SelectQuery("Select * From MSCluster_Node" );
			ManagementObjectSearcher searcher = new ManagementObjectSearcher( scope , query );
			ManagementObjectCollection objects = null;
			objects = searcher.Get();
			ArrayList list = new ArrayList();
			foreach( ManagementObject mo in objects )
			{
				// Each WMI object is disposed once its values have been copied into the
				// ClusterNode.
				using( mo )
				{
					list.Add( new ClusterNode( mo ) ); 
				}
			}
			return list.ToArray( typeof( ClusterNode ) ) as ClusterNode[] ;
		}

		public String GetNodeByGroup( string group_name )
		{
			ManagementScope scope = get_scope( "\\\\" + cluster_name_ + "\\root\\mscluster" );
			// In this association, PartComponent names the group and GroupComponent the node
			// hosting it, which is what gets parsed.
			string where_str = @"Select * From MSCluster_NodeToActiveGroup where PartComponent=""MSCluster_ResourceGroup.Name='" + group_name + @"'""";
			SelectQuery query = new SelectQuery( where_str );
			ManagementObjectSearcher searcher = new ManagementObjectSearcher( scope , query );
			ManagementObjectCollection objects = searcher.Get();

			string result = string.Empty;

			// If there is no row, the result stays the empty string; if there are several rows,
			// the last one wins.
			foreach( ManagementObject mo in objects )
			{
				using( mo )
				{
					result = parse_property_value(mo["GroupComponent"] as string);
				}
			}
			return result;
		}

		/// <summary>
		/// Same lookup as GetNodeByGroup, done through the resource-to-node association.
		/// </summary>
		public String GetNodeByResource( string res_name )
		{
			ManagementScope scope = get_scope( "\\\\" + cluster_name_ + "\\root\\mscluster" );
			string where_str = @"Select * From MSCluster_NodeToActiveResource where PartComponent=""MSCluster_Resource.Name='" + res_name + @"'""";
			SelectQuery query = new SelectQuery( where_str );
			ManagementObjectSearcher searcher = new ManagementObjectSearcher( scope , query );
			ManagementObjectCollection objects = searcher.Get();

			string result = string.Empty;

			foreach( ManagementObject mo in objects )
			{
				using( mo )
				{
					result = parse_property_value( mo["GroupComponent"] as string );
				}
			}
			return result;

		}
	}
}
