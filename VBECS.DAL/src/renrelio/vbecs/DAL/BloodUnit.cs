/*
 * Reads blood units through stored procedures and returns each result as a DataTable. Most
 * date-range queries go through the private GetUnits, which sends the start and end dates, the
 * multi-divisional flag and the division code. The inactivated-units query goes through GetUnits
 * with multi-divisional false and the logged-on division. The outdated query takes only a start
 * date. The discarded query takes its procedure and parameter names from VbecsStoredProcs. The
 * empty schema comes from ModificationService.EmptyTable.
 */
using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Blood units: the unit of a GUID, and the units of the administrative and cost reports.
	/// </summary>
	public class BloodUnit
	{
		public static DataTable GetBloodUnitByGuid(Guid bloodUnitGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetBloodUnitByGuid", StoredProcedure.MakeParameter("@bloodunitguid", bloodUnitGuid));
		}

		/// <summary>
		/// The columns dbo.spInsertBloodUnit and dbo.spUpdateBloodUnit take.
		/// </summary>
		public static DataTable GetEmptyBloodUnitTableSchema(bool isUpdate)
		{
			// These eleven columns make an insert table; for an update EmptyTable appends a
			// RowVersion column after them, giving twelve.
			return ModificationService.EmptyTable("BloodUnit", isUpdate, "BloodUnitGuid", typeof(Guid), "EyeReadableUnitId", typeof(string), "LabelUnitId", typeof(string),
				"BloodProductGuid", typeof(Guid), "DonationTypeId", typeof(int), "UnitDivisionId", typeof(string), "OriginalVolume", typeof(decimal),
				"DiscardedPlasmaVolume", typeof(decimal), "LabelTypeCode", typeof(string), "DivisionCode", typeof(string), "RecordStatusCode", typeof(string));
		}

		/// <summary>
		/// The units of the logged-on division discarded between the dates.
		/// </summary>
		public static DataTable GetDiscardedUnits(DateTime startDate, DateTime endDate)
		{
			// Unlike the admin reports, the division comes from the logged-on user and no
			// multi-divisional flag is sent.
			return StoredProcedure.GetDataTable(VbecsStoredProcs.GetDiscardedUnits.StoredProcName,
				StoredProcedure.MakeParameter(VbecsStoredProcs.GetDiscardedUnits.startdate, startDate),
				StoredProcedure.MakeParameter(VbecsStoredProcs.GetDiscardedUnits.enddate, endDate),
				StoredProcedure.MakeParameter(VbecsStoredProcs.GetDiscardedUnits.divisioncode, LogonUser.LogonUserDivisionCode));
		}

		/// <summary>
		/// The units of the logged-on division inactivated between the dates.
		/// </summary>
		public static DataTable GetInactivatedUnits(DateTime startDate, DateTime endDate)
		{
			// Multi-divisional is false, so only the logged-on division's units are asked for,
			// with the same four parameters the admin reports send.
			return GetUnits("dbo.spGetInactivatedUnits", startDate, endDate, false, LogonUser.LogonUserDivisionCode);
		}

		public static DataTable GetAdminReportBloodUnitsDiscarded(DateTime startDate, DateTime endDate, bool multiDivisional, string divisionCode)
		{
			return GetUnits("dbo.spGetAdminReportBloodUnitsDiscarded", startDate, endDate, multiDivisional, divisionCode);
		}

		public static DataTable GetAdminReportBloodUnitsModifiedPrepared(DateTime startDate, DateTime endDate, bool multiDivisional, string divisionCode)
		{
			return GetUnits("dbo.spGetAdminReportBloodUnitsModifiedPrepared", startDate, endDate, multiDivisional, divisionCode);
		}

		/// <summary>
		/// The units that outdated since the date.
		/// </summary>
		public static DataTable GetAdminReportBloodUnitsOutdated(DateTime startDate, bool multiDivisional, string divisionCode)
		{
			// Built here rather than through GetUnits because this procedure takes no end date.
			return StoredProcedure.GetDataTable("dbo.spGetAdminReportBloodUnitsOutdated",
				StoredProcedure.MakeParameter("@startdate", startDate),
				StoredProcedure.MakeParameter("@multidivisional", multiDivisional),
				StoredProcedure.MakeParameter("@divisioncode", divisionCode));
		}

		public static DataTable GetAdminReportBloodUnitsReceived(DateTime startDate, DateTime endDate, bool multiDivisional, string divisionCode)
		{
			return GetUnits("dbo.spGetAdminReportBloodUnitsReceived", startDate, endDate, multiDivisional, divisionCode);
		}

		public static DataTable GetAdminReportBloodUnitsShipped(DateTime startDate, DateTime endDate, bool multiDivisional, string divisionCode)
		{
			return GetUnits("dbo.spGetAdminReportBloodUnitsShipped", startDate, endDate, multiDivisional, divisionCode);
		}

		public static DataTable GetAdminReportBloodUnitsTransfused(DateTime startDate, DateTime endDate, bool multiDivisional, string divisionCode)
		{
			return GetUnits("dbo.spGetAdminReportBloodUnitsTransfused", startDate, endDate, multiDivisional, divisionCode);
		}

		/// <summary>
		/// Shared by the date-range queries; every procedure named here is sent all four of these
		/// parameters, so each must accept them.
		/// </summary>
		private static DataTable GetUnits(string storedProcName, DateTime startDate, DateTime endDate, bool multiDivisional, string divisionCode)
		{
			return StoredProcedure.GetDataTable(storedProcName,
				StoredProcedure.MakeParameter("@startdate", startDate),
				StoredProcedure.MakeParameter("@enddate", endDate),
				StoredProcedure.MakeParameter("@multidivisional", multiDivisional),
				StoredProcedure.MakeParameter("@divisioncode", divisionCode));
		}
	}
}
