using System;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL.HL7AL
{
	/// <summary>
	/// Patient changes received from VistA (merges and demographic updates), kept for VBECS to act
	/// on later.
	/// </summary>
	public sealed class PatientChange
	{
		private const string INSERT_PATIENT_CHANGE_STORED_PROC = "dbo.spHL7InsertPatientChange";

		private PatientChange()
		{
		}

		/// <summary>
		/// An empty table whose columns are the parameters of the patient change insert.
		/// </summary>
		public static DataTable GetPatientChangeDataTable()
		{
			DataTable table = new DataTable();
			table.Columns.Add("PatientChangeGuid", typeof(Guid));
			table.Columns.Add("PatientChangeStatusCode", typeof(string));
			table.Columns.Add("FromPatientGuid", typeof(Guid));
			table.Columns.Add("ToPatientGuid", typeof(Guid));
			table.Columns.Add("MergeFromVistaPatientId", typeof(long));
			table.Columns.Add("MergeToVistaPatientId", typeof(long));
			foreach (string side in new string[] { "From", "To" })
			{
				table.Columns.Add(side + "PatientIcn", typeof(string));
				table.Columns.Add(side + "PatientLastName", typeof(string));
				table.Columns.Add(side + "PatientFirstName", typeof(string));
				table.Columns.Add(side + "PatientMIddleName", typeof(string));
				table.Columns.Add(side + "PatientNameSuffix", typeof(string));
			}
			table.Columns.Add("ToPatientSsn", typeof(string));
			table.Columns.Add("ToPatientSexCode", typeof(string));
			table.Columns.Add("ToPatientDob", typeof(DateTime));
			table.Columns.Add("LastUpdateUser", typeof(string));
			table.Columns.Add("LastUpdateFunctionId", typeof(int));
			return table;
		}

		/// <summary>
		/// Inserts one patient change.
		/// </summary>
		public static int InsertPatientChange(DataRow patientChange)
		{
			return new StoredProcedure().TransactionalGetValue(INSERT_PATIENT_CHANGE_STORED_PROC, patientChange);
		}
	}
}
