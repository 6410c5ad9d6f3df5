using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The patients blood units are assigned to.
	/// </summary>
	public class PatientAssignments
	{
		/// <summary>
		/// The active assignments of the unit, with each patient's specimen and ordered component
		/// (GetBloodUnitAssignedPatientSpecimensDao's columns).
		/// </summary>
		public static DataTable GetPatientSpecimenAssignmentDetails(Guid bloodUnitGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetBloodUnitAssignedPatientSpecimens", StoredProcedure.MakeParameter("@bloodunitguid", bloodUnitGuid));
		}
	}
}
