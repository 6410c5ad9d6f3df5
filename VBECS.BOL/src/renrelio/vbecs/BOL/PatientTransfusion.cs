using System;
using System.Collections;
using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A transfusion of a blood unit to a patient.
	/// </summary>
	public class PatientTransfusion
	{
		private PatientTransfusion(DataRow transfusionRow)
		{
			PatientTransfusionGuid = (Guid)transfusionRow["PatientTransfusionGuid"];
			EyeReadableUnitId = transfusionRow["EyeReadableUnitId"].ToString().Trim();
		}

		public Guid PatientTransfusionGuid { get; private set; }

		/// <summary>
		/// The transfused unit's id.
		/// </summary>
		public string EyeReadableUnitId { get; private set; }

		/// <summary>
		/// The patient's transfusions.
		/// </summary>
		public static ArrayList GetPatientTransfusionRecords(Guid patientGuid)
		{
			ArrayList transfusions = new ArrayList();
			foreach (DataRow transfusion in DAL.PatientTransfusion.GetPatientTransfusions(patientGuid).Rows)
				transfusions.Add(new PatientTransfusion(transfusion));
			return transfusions;
		}

		/// <summary>
		/// The patient the blood unit was transfused to.
		/// </summary>
		public static Patient GetTransfusedPatient(Guid bloodUnitGuid)
		{
			return new Patient(DAL.Patient.GetTransfusedPatient(bloodUnitGuid));
		}
	}
}
