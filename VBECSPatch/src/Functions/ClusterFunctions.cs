/*
 * Exposes cluster checks to NAnt build scripts as the "cluster" function set, and passes each call
 * to ClusterGroup, which talks to the cluster over WMI. get-cluster-ip resolves the cluster name
 * through DNS and picks one address. An address is picked when that address answers as a cluster
 * holding a group called "Cluster Group" and its reverse-resolved host name differs from the
 * cluster name. Every failure inside get-cluster-ip is rewrapped, so callers see one
 * ApplicationException that carries the cluster name and the inner message.
 */
using System;

using NAnt.Core;
using NAnt.Core.Attributes;
using VBECSPatch.Tasks.Cluster;
using System.Net;


namespace VBECSPatch.Functions
{
	/// <summary>
	/// Summary description for ClusterFunctions.
	/// </summary>
	[FunctionSet("cluster", "Cluster")]
	public class ClusterFunctions : FunctionSetBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ClusterFunctions"/> class.
		/// </summary>
		/// <param name="project">The current project.</param>
		/// <param name="properties">A collection of named properties.</param>
		public ClusterFunctions(Project project, PropertyDictionary properties): base(project, properties)
		{
		}

		[Function("is-group-exists")]
		public static bool IsGroupExists( string cluster_name , string group_name ) 
		{ 
			// Returns false rather than throwing on any lookup failure, because DoesExists
			// swallows all exceptions.
			return ClusterGroup.DoesExists( cluster_name , group_name );
		}

		[Function("get-cluster-ip")]
		public static string GetClusterIP( string cluster_name )
		{
			try
			{
				IPAddress [] addresses = Dns.GetHostByName( cluster_name ).AddressList;

				// Exactly four addresses are required, and any other count is reported with that
				// count.
				if( addresses.Length != 4 )
					throw new ApplicationException( string.Format(  VBECSPatch.Utils.ResourcesUtils.GetString("Code_1001") , addresses.Length ) );
				foreach( IPAddress ip in addresses )
				{
					// This one literal address is never a candidate.
					if( ip.ToString().ToLower() == "192.168.0.1" )
						continue;

					// An address qualifies only if it answers as a cluster with "Cluster Group"
					// and its reverse host name, lowercased, does not start with the lowercased
					// cluster name. The first such address wins.
					if( IsGroupExists( ip.ToString() , "Cluster Group" ) == true )
					{
						string host = Dns.GetHostByAddress( ip ).HostName.ToLower();
						if( host.StartsWith( cluster_name.ToLower() ) == false )
							return ip.ToString();
					}
				}
				throw new ApplicationException( string.Format(VBECSPatch.Utils.ResourcesUtils.GetString("Code_1002") , cluster_name ) );

			}
			catch( Exception ex )
			{
				throw new ApplicationException( string.Format( System.Globalization.CultureInfo.InvariantCulture ,VBECSPatch.Utils.ResourcesUtils.GetString("Code_1003") , cluster_name , ex.Message ) );
			}
		}

		[Function("group-create")]
		public static void GroupCreate( string cluster_name , string group_name )
		{
			ClusterGroup.Create( cluster_name , group_name );
		}

		[Function("is-resource-exists")]
		public static bool IsResourceExists( string cluster_name , string group_name , string res_name )
		{
			// Throws if the group itself can't be read, rather than returning false.
			ClusterGroup group = new ClusterGroup( cluster_name , group_name , true );
			return group.DoesResourceExist( res_name );
		}
	}
}
