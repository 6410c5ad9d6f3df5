/*
 * Reads audit history for many tables through one stored procedure per table, all called with the
 * same three parameters. Every public method passes its procedure name and the two dates to
 * GetAudit, which adds the logged-on user's division code and runs the procedure through
 * StoredProcedure.GetData. Thirty-one of the methods return only the first table of the resulting
 * DataSet. The division, interface control and VistALink control queries return the whole DataSet,
 * so their callers get every result set the procedure produces. The class keeps no state of its
 * own and reads the division again on each call.
 */
using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The history of the audited tables, for the audit trail report: each query gives the
	/// versions of its rows (newest first, each with its MirrorDate) changed in the logged-on
	/// division between the dates, and the version before each where the report needs it.
	/// </summary>
	public class AuditTrail
	{
		public static DataTable GetPatientAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetPatientAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetTRAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetTRAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetSIAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetSIAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetBloodUnitFinanceAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetBloodUnitFinanceAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetLocalSupplierAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetLocalSupplierAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetHcpcsAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetHcpcsAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetProductShipperAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetProductShipperAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetAssociatedInstitutionAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetAssociatedInstitutionAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetProductModificationParameterAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetProductModificationParameterAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetAntibodyAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetAntibodyAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetWorkloadAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetWorkloadAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetMsbosAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetMsbosAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetMsbosComponentClassAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetMsbosComponentClassAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetTransfusionEffectivenessAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetTransfusionEffectivenessAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetTransfusionComplicationsAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetTransfusionComplicationsAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetComponentClassAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetComponentClassAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetInappropriateRequestIndicatorsAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetInappropriateRequestIndicatorsAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetDailyControlAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetDailyControlAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetReagentTestParameterAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetReagentTestParameterAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetConfigureTestingAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetConfigureTestingAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetReagentTypeParameterAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetReagentTypeParameterAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetUserAlertsAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetUserAlertsAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetBloodUnitStatusAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetBloodUnitStatusAudit", startDate, endDate).Tables[0];
		}

		/// <summary>
		/// Each method below differs from the others only in the procedure name, so renaming a
		/// procedure in the database means changing just that one string here.
		/// </summary>
		public static DataTable GetModificationAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetModificationAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetBloodUnitAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetBloodUnitAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetBloodUnitMediaAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetBloodUnitMediaAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetBloodUnitAntigenAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetBloodUnitAntigenAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetBloodUnitTestAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetBloodUnitTestAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetUserRoleAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetUserRoleAudit", startDate, endDate).Tables[0];
		}

		/// <summary>
		/// User and user role history also get the logged-on division code, the same as every other
		/// query in this class.
		/// </summary>
		public static DataTable GetUserAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetUserAudit", startDate, endDate).Tables[0];
		}

		public static DataTable GetSpecimenTestAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetSpecimenTestAudit", startDate, endDate).Tables[0];
		}

		/// <summary>
		/// Unlike the table methods above, this returns the DataSet just as GetData produced it, so
		/// the caller can read more than one result set and must choose which table it needs.
		/// </summary>
		public static DataSet GetDivisionAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetDivisionAudit", startDate, endDate);
		}

		public static DataSet GetInterfaceControlAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetInterfaceControlAudit", startDate, endDate);
		}

		public static DataSet GetVistALinkControlAudit(DateTime startDate, DateTime endDate)
		{
			return GetAudit("dbo.spGetVistALinkControlAudit", startDate, endDate);
		}

		private static DataSet GetAudit(string storedProcName, DateTime startDate, DateTime endDate)
		{
			// The division code is read from LogonUser at the time of the call rather than passed
			// in, so the rows follow whatever division the logged-on user holds at that moment.
			// The dates go through unchanged, so whether the range includes its bounds is up to
			// each procedure.
			return StoredProcedure.GetData(storedProcName,
				StoredProcedure.MakeParameter("@startdate", startDate),
				StoredProcedure.MakeParameter("@enddate", endDate),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
		}
	}
}
