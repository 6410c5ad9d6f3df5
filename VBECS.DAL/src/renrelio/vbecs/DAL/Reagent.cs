using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Reagents, their types and their QC results.
	/// </summary>
	public class Reagent
	{
		public static DataRow GetReagent(Guid reagentGuid)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetReagent", StoredProcedure.MakeParameter("@reagentguid", reagentGuid));
		}

		/// <summary>
		/// The division's reagents of the type in inventory (ReagentGuid, LotNumber, LotExpirationDate, ...).
		/// </summary>
		public static DataTable GetReagentsByType(string divisionCode, int reagentTypeId)
		{
			return StoredProcedure.GetDataTable("dbo.spGetReagentsByType",
				StoredProcedure.MakeParameter("@divisioncode", divisionCode),
				StoredProcedure.MakeParameter("@reagenttypeid", reagentTypeId));
		}

		/// <summary>
		/// Every reagent type (ReagentTypeId, ReagentTypeName).
		/// </summary>
		public static DataTable GetReagentTypes()
		{
			return StoredProcedure.GetDataTable("dbo.spGetReagentTypes");
		}

		/// <summary>
		/// The reagent types the division QCs daily (ReagentTypeId, ...).
		/// </summary>
		public static DataTable GetDailyQCReagentTypes(string divisionCode)
		{
			return StoredProcedure.GetDataTable(VbecsStoredProcs.GetDailyQCReagentTypes.StoredProcName,
				StoredProcedure.MakeParameter(VbecsStoredProcs.GetDailyQCReagentTypes.divisioncode, divisionCode));
		}

		/// <summary>
		/// The reagent's QC results of the test day, of one phase or of any phase when it is null.
		/// </summary>
		public static DataTable GetReagentTestResult(string divisionCode, Guid reagentGuid, DateTime testDate, object reactivityPhaseCode)
		{
			return StoredProcedure.GetDataTable("dbo.spGetReagentTestResult",
				StoredProcedure.MakeParameter("@divisioncode", divisionCode),
				StoredProcedure.MakeParameter("@reagentguid", reagentGuid),
				StoredProcedure.MakeParameter("@testdate", testDate),
				StoredProcedure.MakeParameter("@reactivityphasecode", reactivityPhaseCode ?? DBNull.Value));
		}
	}
}
