using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Patients.
	/// </summary>
	public class Patient
	{
		/// <summary>
		/// The patient of the GUID, with his name columns and PatientSsn.
		/// </summary>
		public static DataRow GetPatient(Guid patientGuid)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetPatient", StoredProcedure.MakeParameter("@patientguid", patientGuid));
		}

		/// <summary>
		/// The patient's ABO/Rh tests up to the date, newest first.
		/// </summary>
		public static DataTable GetAboRHTestHistory(Guid patientGuid, DateTime testDate)
		{
			return StoredProcedure.GetDataTable("dbo.spGetPatientAboRhTestHistory",
				StoredProcedure.MakeParameter("@patientguid", patientGuid),
				StoredProcedure.MakeParameter("@testdate", testDate));
		}

		/// <summary>
		/// The patient the blood unit was transfused to.
		/// </summary>
		public static DataRow GetTransfusedPatient(Guid bloodUnitGuid)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetTransfusedPatient", StoredProcedure.MakeParameter("@bloodunitguid", bloodUnitGuid));
		}
	}
}
