using System;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL.HL7AL
{
	/// <summary>
	/// Where a patient is treated now: in- or outpatient, location name and IEN, room-bed, division.
	/// </summary>
	public class PatientLocation
	{
		private const string GET_PATIENT_LOCATION_STORED_PROC = "dbo.spHL7GetCurrentPatientLocation";

		private PatientLocation()
		{
		}

		/// <summary>
		/// The patient's current location; an outpatient with empty fields where none is recorded.
		/// </summary>
		public static PatientLocation GetCurrentPatientLocation(Guid patientGuid)
		{
			DataTable locations = StoredProcedure.GetDataTable(GET_PATIENT_LOCATION_STORED_PROC, StoredProcedure.MakeParameter("@PatientGuid", patientGuid));
			PatientLocation location = new PatientLocation();
			if (locations.Rows.Count > 0)
			{
				DataRow row = locations.Rows[0];
				location.InPatientIndicator = !row.IsNull("InPatientIndicator") && (bool)row["InPatientIndicator"];
				location.Name = row["PatientLocation"].ToString();
				location.RoomBed = row["PatientRoomBed"].ToString();
				location.Ien = row["LocationIen"].ToString();
				location.DivisionCode = row["DivisionCode"].ToString();
				location.DivisionName = row["DivisionName"].ToString();
			}
			return location;
		}

		public bool InPatientIndicator { get; private set; }
		public string Name { get; private set; } = string.Empty;
		public string RoomBed { get; private set; } = string.Empty;
		public string Ien { get; private set; } = string.Empty;
		public string DivisionCode { get; private set; } = string.Empty;
		public string DivisionName { get; private set; } = string.Empty;
	}
}
