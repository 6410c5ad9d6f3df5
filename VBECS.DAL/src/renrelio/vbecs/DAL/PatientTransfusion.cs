using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Transfusions of blood units to patients.
	/// </summary>
	public class PatientTransfusion
	{
		/// <summary>
		/// The patient's transfusions (PatientTransfusionGuid, BloodUnitGuid, EyeReadableUnitId, ...).
		/// </summary>
		public static DataTable GetPatientTransfusions(Guid patientGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetPatientTransfusionRecords", StoredProcedure.MakeParameter("@patientguid", patientGuid));
		}

		/// <summary>
		/// The transfusions of the division (or, multi-divisional, of all) between the dates
		/// that took longer than a transfusion should.
		/// </summary>
		public static DataTable GetProlongedTransfusions(DateTime startDate, DateTime endDate, bool multiDivisional, string divisionCode)
		{
			return StoredProcedure.GetDataTable("dbo.spGetProlongedTransfusionReport",
				StoredProcedure.MakeParameter("@startdate", startDate),
				StoredProcedure.MakeParameter("@enddate", endDate),
				StoredProcedure.MakeParameter("@multidivisional", multiDivisional),
				StoredProcedure.MakeParameter("@divisioncode", divisionCode));
		}
	}
}
