using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The divisions of VBECS.
	/// </summary>
	public class Division
	{
		/// <summary>
		/// The division's row.
		/// </summary>
		public static DataRow GetDivision(string divisionCode)
		{
			return StoredProcedure.GetSingleDataRow(VbecsStoredProcs.GetDivision.StoredProcName,
				StoredProcedure.MakeParameter(VbecsStoredProcs.GetDivision.divisioncode, divisionCode));
		}

		/// <summary>
		/// All divisions, or the active ones only.
		/// </summary>
		public static DataTable GetDivisions(bool activeOnly)
		{
			return StoredProcedure.GetDataTable("dbo.spGetDivisions", StoredProcedure.MakeParameter("@activeonlyindicator", activeOnly));
		}

		/// <summary>
		/// The date and time now in the division's time zone.
		/// </summary>
		public static DateTime GetDivisionCurrentDateTime(string divisionCode)
		{
			DataRow now = StoredProcedure.GetSingleDataRow(VbecsStoredProcs.GetDivisionCurrentDateTime.StoredProcName,
				StoredProcedure.MakeParameter(VbecsStoredProcs.GetDivisionCurrentDateTime.divisioncode, divisionCode));
			return Convert.ToDateTime(now[0]);
		}

		/// <summary>
		/// True while the division has blood units that are not in a final status.
		/// </summary>
		public static bool IsBloodUnitNotInFinalStatus(string divisionCode)
		{
			return new StoredProcedure().GetBoolReturnValue(VbecsStoredProcs.IsBloodUnitNotInFinalStatus.StoredProcName,
				StoredProcedure.MakeParameter(VbecsStoredProcs.IsBloodUnitNotInFinalStatus.divisioncode, divisionCode));
		}

		/// <summary>
		/// The institutions associated with the division.
		/// </summary>
		public static DataTable GetAssociatedInstitutionsByDivision(string divisionCode)
		{
			return StoredProcedure.GetDataTable("dbo.spGetAssociatedInstitutionsByDivision", StoredProcedure.MakeParameter("@divisioncode", divisionCode));
		}

		/// <summary>
		/// Saves the division's settings and its alert settings in one transaction.
		/// </summary>
		public static void UpdateDivision(DataTable division, DataTable divisionAlerts, UpdateFunction lastUpdateFunction)
		{
			new StoredProcedure().TransactionalGetValue(
				new string[] { "dbo.spUpdateDivision", "dbo.spUpdateDivisionAlerts" },
				new DataTable[] { Utility.AppendLastUpdateInformation(division, lastUpdateFunction), Utility.AppendLastUpdateInformation(divisionAlerts, lastUpdateFunction) });
		}

		/// <summary>
		/// The product modifications the division does and their costs.
		/// </summary>
		public static DataTable GetDivisionProductModifications(string divisionCode)
		{
			return StoredProcedure.GetDataTable(VbecsStoredProcs.GetDivisionProductModifications.StoredProcName,
				StoredProcedure.MakeParameter(VbecsStoredProcs.GetDivisionProductModifications.divisioncode, divisionCode));
		}
	}
}
