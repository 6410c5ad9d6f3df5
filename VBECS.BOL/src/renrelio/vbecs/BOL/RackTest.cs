using System;
using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The QC tests of reagents on the racks.
	/// </summary>
	public class RackTest
	{
		/// <summary>The reagent's QC results of the test day, in any phase.</summary>
		public static DataTable GetReagentTestResult(string divisionCode, Guid reagentGuid, DateTime testDate)
		{
			return DAL.Reagent.GetReagentTestResult(divisionCode, reagentGuid, testDate, null);
		}

		/// <summary>The reagent's QC results of the test day in the phase.</summary>
		public static DataTable GetReagentTestResult(string divisionCode, Guid reagentGuid, DateTime testDate, char reactivityPhaseCode)
		{
			return DAL.Reagent.GetReagentTestResult(divisionCode, reagentGuid, testDate, reactivityPhaseCode.ToString());
		}
	}
}
