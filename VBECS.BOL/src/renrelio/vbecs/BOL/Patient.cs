using System;
using System.Data;
using System.Text;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A patient: the name and id shown for him.
	/// </summary>
	public class Patient
	{
		/// <summary>
		/// The patient of a row with his name columns (PatientFirstName, PatientMiddleName,
		/// PatientLastName, PatientNameSuffix) and PatientSsn.
		/// </summary>
		public Patient(DataRow patientRow)
		{
			DisplayName = BuildDisplayName(patientRow["PatientFirstName"].ToString().Trim(), patientRow["PatientMiddleName"].ToString().Trim(),
				patientRow["PatientLastName"].ToString().Trim(), patientRow["PatientNameSuffix"].ToString().Trim());
			string ssn = patientRow["PatientSsn"].ToString().Trim();
			DisplayPatientID = ssn.Length == 9 ? ssn.Substring(0, 3) + "-" + ssn.Substring(3, 2) + "-" + ssn.Substring(5) : ssn;
			PatientGuid = Division.Value(patientRow, "PatientGuid").ToGuid();
		}

		/// <summary>
		/// The patient, read from the database.
		/// </summary>
		public Patient(Guid patientGuid) : this(DAL.Patient.GetPatient(patientGuid))
		{
		}

		public Guid PatientGuid { get; private set; }

		/// <summary>
		/// The patient's ABO/Rh tests up to the division's current time, newest first.
		/// </summary>
		public DataTable GetPatientAboRHHistory()
		{
			return DAL.Patient.GetAboRHTestHistory(PatientGuid, VBECSDateTime.GetDivisionCurrentDateTime());
		}

		/// <summary>
		/// The name as VBECS shows it: LAST SUFFIX, FIRST MIDDLE.
		/// </summary>
		public string DisplayName { get; private set; }

		/// <summary>
		/// The patient's id (SSN) as VBECS shows it: 123-45-6789.
		/// </summary>
		public string DisplayPatientID { get; private set; }

		/// <summary>
		/// The name as VBECS shows it, from its parts (empty parts are left out): for example
		/// "DOE JR, JOHN Q".
		/// </summary>
		public static string BuildDisplayName(string firstName, string middleName, string lastName, string nameSuffix)
		{
			StringBuilder name = new StringBuilder(lastName == null ? string.Empty : lastName.Trim());
			if (!String.IsNullOrEmpty(nameSuffix) && nameSuffix.Trim().Length > 0)
				name.Append(' ').Append(nameSuffix.Trim());
			if (!String.IsNullOrEmpty(firstName) && firstName.Trim().Length > 0)
				name.Append(", ").Append(firstName.Trim());
			if (!String.IsNullOrEmpty(middleName) && middleName.Trim().Length > 0)
				name.Append(' ').Append(middleName.Trim());
			return name.ToString();
		}
	}
}
