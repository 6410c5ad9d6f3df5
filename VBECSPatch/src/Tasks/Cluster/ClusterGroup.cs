/*
 * Wraps one cluster resource group reached over WMI, caching its name, caption and state and
 * offering group-level and resource-level operations. IsOnline reads the cached state. For that
 * reason BringOffline and BringOnline invoke the WMI method, wait a fixed time and rebuild the
 * object through re_initialize_mo before checking the result. Those two calls need the live object
 * kept by the constructor when keep_mo_ref is set. The static Create, Delete and DoesExists work
 * straight from a cluster name and group name, and Delete takes the group offline, removes its
 * resources one by one and then deletes the group.
 */
using System;
using System.Text;
using System.Management;
using System.Collections;
using System.Threading;

namespace VBECSPatch.Tasks.Cluster
{
	/// <summary>
	/// Summary description for ClusterGroup.
	/// </summary>
	public class ClusterGroup : WMIBase , IDisposable
	{
		public class GroupInTheFailedStateException : ApplicationException
		{
			public GroupInTheFailedStateException( string mesage ) : base(mesage){}
		}

		private string caption_ = string.Empty;
		private string name_ = string.Empty;

		private string cluster_name_ = string.Empty;

		/// <summary>
		/// Raw cluster state copied at the last initialize_properties call; it is not refreshed
		/// when read.
		/// </summary>
		private uint state_ = 0;
		
		/// <summary>
		/// Set only by the keep_mo_ref constructor path or by re_initialize_mo, and released by
		/// Dispose.
		/// </summary>
		private ManagementObject mo_ = null;
		private bool is_disposed_ = false;

		public ClusterGroup( string cluster_name , string group_name , bool keep_mo_ref )
		{
			cluster_name_ = cluster_name;

			name_ = group_name;

			ManagementScope scope = get_scope( "\\\\" + cluster_name_ + "\\root\\mscluster" );
			ManagementPath path = new ManagementPath( "MSCluster_ResourceGroup.Name='" + group_name + "'" );
			
			// Without keep_mo_ref, the object is used only to read properties and is then
			// disposed, so the offline and online calls later throw Code_1007.
			if( !keep_mo_ref )
			{
				using( ManagementObject mo = new ManagementObject( scope , path , null ) )
				{
					initialize_properties( mo );
				}
			}
			else
			{
				mo_ = new ManagementObject( scope , path , null );
				initialize_properties( mo_ );

			}
		}

		/// <summary>
		/// Leaves cluster_name_ empty and mo_ null and does not keep mobject, so methods that build
		/// a WMI path or call mo_ need the other constructor.
		/// </summary>
		public ClusterGroup( ManagementObject mobject )
		{
			initialize_properties( mobject ); 
		}

		/// <summary>
		/// Replaces the live object with a fresh one for the same group name, so the cached state
		/// reflects what the last WMI method changed.
		/// </summary>
		private void re_initialize_mo( ManagementObject mobject )
		{
			if( mobject != null )
				mobject.Dispose();
			
			ManagementScope scope = get_scope( "\\\\" + cluster_name_ + "\\root\\mscluster" );
			ManagementPath path = new ManagementPath( "MSCluster_ResourceGroup.Name='" + name_ + "'" );

			mo_ = mobject = new ManagementObject( scope , path , null );
			initialize_properties( mobject );
		}
		private void initialize_properties( ManagementObject mobject ) 
		{
			try
			{
				caption_ = mobject["Caption"] as string;
				name_ = mobject["Name"] as string;
				// State is unboxed as uint. A WMI read failure is rethrown as Code_1005 with the
				// group name.
				state_ = (uint)mobject["State"];
			}
			catch( ManagementException ex )
			{
				throw new ApplicationException( string.Format( VBECSPatch.Utils.ResourcesUtils.GetString("Code_1005") , name_ ) , ex );
			}
		}

		public override string ToString() { return name_; }

		public string [] GetResources()
		{
			ManagementScope scope = get_scope( "\\\\" + cluster_name_ + "\\root\\mscluster" );
			string where_str = @"Select * From MSCluster_ResourceGroupToResource where GroupComponent=""MSCluster_ResourceGroup.Name='" + name_ + @"'""";
			SelectQuery query = new SelectQuery( where_str );
			ManagementObjectSearcher searcher = new ManagementObjectSearcher( scope , query );
			ManagementObjectCollection objects = searcher.Get();

			ArrayList list = new ArrayList();

			foreach( ManagementObject mo in objects )
			{
				using( mo )
				{
					// Each association row's PartComponent is reduced to the bare resource name.
					list.Add( parse_property_value( mo["PartComponent"] as string ) );
				}
			}
			return list.ToArray( typeof( String ) ) as string[];
		}

		#region Properties
		public string Name { get { return name_; } }

		public bool IsOnline 
		{ 
			get 
			{
				// State 0 maps to true and 1 maps to false. Any other value throws
				// GroupInTheFailedStateException naming the group and the state.
				if( state_ == 0 )
					return true;
				else if( state_ == 1 )
					return false;
				else
					throw new GroupInTheFailedStateException( string.Format( VBECSPatch.Utils.ResourcesUtils.GetString("Code_1006") , name_ , state_ ) ); 
			} 
		}
		#endregion

		public void TakeOfflineResource( string res_name )
		{
			ManagementObject resource_ref = new ManagementObject(@"\\" + cluster_name_ + @"\root\MSCluster:MSCluster_Resource.Name=""" + res_name + @"""" );
			try
			{
				resource_ref.Get();
				uint state = (uint)resource_ref["State"];
				// Resources already in state 3 or 4 are left untouched.
				if( state == 3 || state == 4 )
					return;
				ManagementBaseObject inParams = resource_ref.GetMethodParameters("TakeOffline");
				inParams["TimeOut"] = "30";

				ManagementBaseObject result = resource_ref.InvokeMethod("TakeOffline",inParams,null);
				// A one-second pause follows the call, and the result is not checked.
				System.Threading.Thread.Sleep( 1000 );

			}
			finally
			{
				if( resource_ref != null )
					resource_ref.Dispose();
			}
		}
		public void BringOffline( bool failonerror )
		{
			try
			{
				// A group in a state other than 0 or 1 is taken down resource by resource instead
				// of through the group-level TakeOffline.
				if( IsOnline == false )
					return;
			}
			catch( GroupInTheFailedStateException )
			{
				foreach( string res_name in GetResources() )
					TakeOfflineResource( res_name ); 
				return;
			}
			
			BringOffline();
		
		}

		public void BringOffline()
		{
			if( IsOnline == false )
				return;

			// Requires the live object kept by keep_mo_ref. The early return above means a group
			// already at state 1 does not need it.
			if( mo_ == null ) 
				throw new ApplicationException( VBECSPatch.Utils.ResourcesUtils.GetString("Code_1007") );

			ManagementBaseObject inParams  = mo_.GetMethodParameters("TakeOffline");
			inParams["TimeOut"] = "30";

			ManagementBaseObject result = mo_.InvokeMethod("TakeOffline",inParams,null);

			// The three-second wait comes before state is re-read. If the group is still at state
			// 0 afterwards, Code_1008 is thrown, and any other unexpected state throws from
			// IsOnline.
			System.Threading.Thread.Sleep( 3000 );

			re_initialize_mo( mo_ );

			if( IsOnline == true )
				throw new ApplicationException( string.Format( VBECSPatch.Utils.ResourcesUtils.GetString("Code_1008") , name_ ) );
		}

		public void BringOnline()
		{
			// Unlike BringOffline there is no early return, so the call is sent even when the
			// group is already at state 0. Afterwards, state 1 throws Code_1009.
			if( mo_ == null ) 
				throw new ApplicationException( VBECSPatch.Utils.ResourcesUtils.GetString("Code_1007") );

			ManagementBaseObject inParams  = mo_.GetMethodParameters("BringOnline");
			inParams["TimeOut"] = "30";

			ManagementBaseObject result = mo_.InvokeMethod("BringOnline",inParams,null);

			System.Threading.Thread.Sleep( 3000 );
			re_initialize_mo( mo_ );

			if( IsOnline == false )
				throw new ApplicationException( string.Format( VBECSPatch.Utils.ResourcesUtils.GetString("Code_1009") , name_ ) );

		}

		public void CreateResource( string res_name , string service_name )
		{
			
			using( ManagementClass mc = 
					   new ManagementClass(@"\\" + cluster_name_ + @"\root\MSCluster:MSCluster_Resource") )
			{
				ManagementBaseObject inParams = null;

				inParams = mc.GetMethodParameters("CreateResource");
				inParams["Group"] = this.name_;
				inParams["ResourceName"] = res_name;
				inParams["ResourceType"] = @"Generic Service";
				inParams["SeparateMonitor"] = false;

				mc.InvokeMethod("CreateResource",inParams,null);
			}
		
		}

		public bool DoesResourceExist( string res_name )
		{
			ManagementScope scope = get_scope( "\\\\" + cluster_name_ + "\\root\\mscluster" );

			// The filter is by name only, not by group, so a resource of that name anywhere in the
			// cluster counts. Exactly one match gives true.
			SelectQuery query = new SelectQuery( "MSCluster_Resource" , string.Format( "Name='{0}'", res_name ) );

			using( ManagementObjectSearcher searcher = new ManagementObjectSearcher( scope,query ) )
			{
				ManagementObjectCollection objects = searcher.Get();
				return objects.Count == 1;
			}
		}
		public void DeleteResource( string res_name )
		{
			using( ManagementObject resource_ref = 
					   new ManagementObject(@"\\" + cluster_name_ + @"\root\MSCluster:MSCluster_Resource.Name=""" + res_name + @"""" ) )
			{
				resource_ref.Get();

				resource_ref.InvokeMethod("DeleteResource",null,null);
			}
		}

		/// <summary>
		/// Any exception, including an unreachable cluster, is reported as false.
		/// </summary>
		public static bool DoesExists( string cluster_name , string group_name )
		{
			try
			{
				using( ManagementObject mo = 
						   new ManagementObject(@"\\" + cluster_name + @"\root\MSCluster:MSCluster_ResourceGroup.Name=""" + group_name + @"""" ) )
				{
					mo.Get(); return true;
				}
			}
			catch
			{
				return false;
			}
		}

		public static void Delete( string cluster_name , string group_name )
		{
			if( DoesExists( cluster_name , group_name ) == false )
				return;

			ClusterGroup group = new ClusterGroup( cluster_name , group_name , true );

			try
			{
				// Failures while going offline are ignored so that deletion carries on.
				group.BringOffline( true );
			}
			catch{}

			// Resources are removed before the group itself is deleted.
			string [] resources = group.GetResources();

			foreach( string name in resources )
					group.DeleteResource( name );

			using( ManagementObject mobject = 
					   new ManagementObject(@"\\" + cluster_name + @"\root\MSCluster:MSCluster_ResourceGroup.Name=""" + group_name + @"""" ) )
			{
				mobject.Get();

				ManagementBaseObject output = mobject.InvokeMethod("DeleteGroup" , null , null);
			}
		}

		public static void Create( string cluster_name , string group_name )
		{
			// Creating a group that already exists does nothing.
			if( DoesExists( cluster_name , group_name ) == true )
				return;

			using( ManagementClass mclass = 
					   new ManagementClass(@"\\" + cluster_name + @"\root\MSCluster:MSCluster_ResourceGroup") )
			{
				ManagementBaseObject inParams = null;

				inParams = mclass.GetMethodParameters("CreateGroup");
				inParams["GroupName"] = group_name;

				ManagementBaseObject output = mclass.InvokeMethod( "CreateGroup" , inParams , null );
			}		
		}

		protected virtual void Dispose(bool disposing)
		{
			// is_disposed_ makes repeated calls dispose mo_ at most once.
			if( !is_disposed_ )
				if( mo_ != null )
					mo_.Dispose();
			is_disposed_ = true;		
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		~ClusterGroup()
		{
			Dispose(false);
		}		
	}
}
