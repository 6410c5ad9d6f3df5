using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The workload events VBECS records for the workload report.
	/// </summary>
	public class WorkloadEvent
	{
		/// <summary>
		/// The workload of the division (or, without singleDivision, of every division) between the
		/// dates.
		/// </summary>
		public static DataTable GetDivisionWorkloadReport(bool singleDivision, DateTime startDate, DateTime endDate, string divisionCode)
		{
			return StoredProcedure.GetDataTable(VbecsStoredProcs.GetDivisionWorkloadReport.StoredProcName,
				StoredProcedure.MakeParameter(VbecsStoredProcs.GetDivisionWorkloadReport.singledivision, singleDivision),
				StoredProcedure.MakeParameter(VbecsStoredProcs.GetDivisionWorkloadReport.startdate, startDate),
				StoredProcedure.MakeParameter(VbecsStoredProcs.GetDivisionWorkloadReport.enddate, endDate),
				StoredProcedure.MakeParameter(VbecsStoredProcs.GetDivisionWorkloadReport.divisioncode, divisionCode));
		}

		/// <summary>
		/// The workload processes defined for the process id in the logged-on division.
		/// </summary>
		public static DataTable GetWorkloadProcessGuidByProcessID(int workloadProcessId)
		{
			return StoredProcedure.GetDataTable("dbo.spGetWorkloadProcessGuidByProcessId",
				StoredProcedure.MakeParameter("@workloadprocessid", workloadProcessId),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
		}
	}
}
