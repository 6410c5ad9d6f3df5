using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The reports users scheduled: each row holds the report's criteria as XML
	/// (ReportParameters), its status and its row version.
	/// </summary>
	public class ScheduledReport
	{
		/// <summary>
		/// The scheduled reports in the status, of every division.
		/// </summary>
		public static DataTable GetScheduledReports(TaskStatus taskStatus)
		{
			return StoredProcedure.GetDataTable("dbo.spGetScheduledReports",
				StoredProcedure.MakeParameter("@taskstatuscode", Utility.GetTaskStatusCodeFromEnum(taskStatus).ToString()));
		}

		public static DataTable GetScheduledReport(Guid scheduledReportGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetScheduledReport", StoredProcedure.MakeParameter("@scheduledreportguid", scheduledReportGuid));
		}

		public static void UpdateScheduledReportStatus(Guid scheduledReportGuid, TaskStatus taskStatus, byte[] rowVersion)
		{
			new StoredProcedure().TransactionalGetValue("dbo.spUpdateScheduledReportStatus",
				StoredProcedure.MakeParameter("@scheduledreportguid", scheduledReportGuid),
				StoredProcedure.MakeParameter("@taskstatuscode", Utility.GetTaskStatusCodeFromEnum(taskStatus).ToString()),
				StoredProcedure.MakeParameter("@rowversion", rowVersion, SqlDbType.Timestamp),
				StoredProcedure.MakeLastUpdateUserSqlParam());
		}

		/// <summary>
		/// Schedules a report of the division with its criteria, pending.
		/// </summary>
		public static void InsertScheduledReport(string reportParameters, string divisionCode)
		{
			new StoredProcedure().TransactionalGetValue("dbo.spInsertScheduledReport",
				StoredProcedure.MakeParameter("@scheduledreportguid", Guid.NewGuid()),
				StoredProcedure.MakeParameter("@reportparameters", reportParameters),
				StoredProcedure.MakeParameter("@divisioncode", divisionCode),
				StoredProcedure.MakeParameter("@taskstatuscode", Utility.GetTaskStatusCodeFromEnum(TaskStatus.Pending).ToString()),
				StoredProcedure.MakeLastUpdateUserSqlParam());
		}
	}
}
