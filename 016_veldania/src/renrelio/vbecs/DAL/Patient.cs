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
