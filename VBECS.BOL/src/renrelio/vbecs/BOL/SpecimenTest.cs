using System;
using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Tests of patient specimens.
	/// </summary>
	public class SpecimenTest
	{
		/// <summary>
		/// The antibody identifications sent off site between the dates.
		/// </summary>
		public static DataTable GetOffSiteAntibodyIDs(DateTime startDate, DateTime endDate)
		{
			return DAL.SpecimenTest.GetOffSiteAntibodyIDs(startDate, endDate);
		}
	}
}
