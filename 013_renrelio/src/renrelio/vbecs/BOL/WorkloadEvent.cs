using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The workload VBECS records for its processes.
	/// </summary>
	public class WorkloadEvent
	{
		/// <summary>
		/// The workload processes defined for the process id in the logged-on division; none
		/// when no workload is defined for it.
		/// </summary>
		public static DataTable GetWorkloadProcessGuidByProcessID(int workloadProcessId)
		{
			return DAL.WorkloadEvent.GetWorkloadProcessGuidByProcessID(workloadProcessId);
		}
	}
}
