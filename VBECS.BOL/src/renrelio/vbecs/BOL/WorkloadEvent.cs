using System;
using System.Data;
using renrelio.vbecs.Common;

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

		/// <summary>
		/// The workload events (dbo.spInsertWorkloadEvents) of the process for each of the GUIDs:
		/// a unit's for WorkloadTransactionType.Unit, otherwise the application's own record's
		/// (a supply lot). A reversal takes the workload back (weight -1). None where the division
		/// defines no workload for the process.
		/// </summary>
		public static DataTable GenerateWorkloadData(WorkloadProcessID workloadProcessId, Guid[] guids, WorkloadTransactionType transactionType, bool isReversal)
		{
			DataTable workload = new DataTable("WorkloadEvent");
			foreach (string column in new string[] { "WorkloadEventGuid", "WorkloadProcessGuid", "BloodUnitGuid", "MiscellaneousGuid" })
				workload.Columns.Add(column, typeof(Guid));
			workload.Columns.Add("WorkloadEventDate", typeof(DateTime));
			workload.Columns.Add("WorkloadEventStatusCode", typeof(string));
			workload.Columns.Add("RecordSentIndicator", typeof(bool));
			workload.Columns.Add("RecordStatusCode", typeof(string));
			workload.Columns.Add("VistaTechId", typeof(string));
			workload.Columns.Add("WeightMultiplier", typeof(int));
			workload.Columns.Add("DivisionCode", typeof(string));
			DateTime now = VBECSDateTime.GetDivisionCurrentDateTime();
			foreach (DataRow process in GetWorkloadProcessGuidByProcessID((int)workloadProcessId).Rows)
			{
				foreach (Guid guid in guids)
				{
					workload.Rows.Add(Guid.NewGuid(), process["WorkloadProcessGuid"],
						transactionType == WorkloadTransactionType.Unit ? (object)guid : DBNull.Value,
						transactionType == WorkloadTransactionType.Unit ? DBNull.Value : (object)guid,
						now, "P", false, Utility.GetRecordStatusCodeCharFromBoolean(true).ToString(), LogonUser.LogonUserDUZ,
						isReversal ? -1 : 1, LogonUser.LogonUserDivisionCode);
				}
			}
			return workload;
		}
	}
}
