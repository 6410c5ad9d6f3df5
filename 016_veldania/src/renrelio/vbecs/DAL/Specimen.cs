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
	}
}
