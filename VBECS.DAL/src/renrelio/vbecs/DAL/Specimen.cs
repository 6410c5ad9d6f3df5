using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Patient specimens.
	/// </summary>
	public class Specimen
	{
		public static DataRow GetSpecimen(Guid patientSpecimenGuid)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetPatientSpecimen", StoredProcedure.MakeParameter("@patientspecimenguid", patientSpecimenGuid));
		}

		/// <summary>
		/// The logged-on division's specimen of the UID; no row when none has it.
		/// </summary>
		public static DataTable GetSpecimenByUid(string specimenUid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetPatientSpecimenByUid",
				StoredProcedure.MakeParameter("@specimenuid", specimenUid),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
		}
	}
}
