namespace VBECSPatch.Tasks

{
	using System;

	using NAnt.Core;
	using NAnt.Core.Attributes;

	using VBECSPatch.Tasks.Cluster;


	public abstract class ClusterVBECSTask : Task 
	{
		
		//
		// member variables 
		//

		string cluster_name_ = string.Empty;
		string group_name_ = null;
		/// <summary>
		/// Passed to ClusterGroup on every run; subclasses may set it before ExecuteTask.
		/// </summary>
		protected bool keep_ref_ = false;


		//
		// Summary:
		//	 public constructor



		public ClusterVBECSTask()
		{
		}

	

		//
		// Summary:
		//	 defines the cluster task name

		[ StringValidator( AllowEmpty = false ) ]
		[ TaskAttribute( "cluster", Required = true ) ]
		public string ClusterName
		{
			get { return cluster_name_; }
			set { cluster_name_ = value; }
		}


		//
		// Summary:
		//	 define the cluster group task name

		[ StringValidator( AllowEmpty = false ) ]
		[ TaskAttribute( "group_name", Required = true ) ]
		public string ClusterGroupName
		{
			get { return group_name_; }
			set { group_name_ = value; }
		}


		//
		// Summary:
		//	 runs the ClusterVBECSTask
		//

		protected override void ExecuteTask()
		{
			try {

				// The group is disposed when do_execute_task returns or throws, so subclasses must
				// not hold on to it.
				using ( ClusterGroup group= new ClusterGroup( cluster_name_, group_name_, keep_ref_ ) ) {
					do_execute_task( group );
				}
			} 

			catch( BuildException e ) {
				// BuildExceptions pass through as they are, so the generic handler below does not
				// wrap them a second time.
				throw e;
			}

			catch( System.Exception ex ) {
				// Any other failure becomes a BuildException that keeps the original message and
				// carries it as the inner exception, with this task's location.
				throw new BuildException( string.Format( System.Globalization.CultureInfo.InvariantCulture, "Error: ClusterVBECSManagerTask failed [{0}]", ex.Message ), this.Location, ex );
			}
			
		} // protected override void ExecuteTask()


		protected abstract void do_execute_task( ClusterGroup group );
		


	} // public abstract class ClusterVBECSTask : Task 



} // namespace VBECSPatch.Tasks
