using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Tests of patient specimens.
	/// </summary>
	public class SpecimenTest
	{
		/// <summary>
		/// The antibody identifications of the logged-on division sent off site between the dates.
		/// </summary>
		public static DataTable GetOffSiteAntibodyIDs(DateTime startDate, DateTime endDate)
		{
			return StoredProcedure.GetDataTable("dbo.spGetOffSiteAntibodyIDs",
				StoredProcedure.MakeParameter("@startdate", startDate),
				StoredProcedure.MakeParameter("@enddate", endDate),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
		}
	}
}
