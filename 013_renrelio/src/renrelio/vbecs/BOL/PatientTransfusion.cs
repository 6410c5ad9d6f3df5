using System;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Transfusions of blood units to patients.
	/// </summary>
	public class PatientTransfusion
	{
		/// <summary>
		/// The patient the blood unit was transfused to.
		/// </summary>
		public static Patient GetTransfusedPatient(Guid bloodUnitGuid)
		{
			return new Patient(DAL.Patient.GetTransfusedPatient(bloodUnitGuid));
		}
	}
}
