using System;
using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The reagent racks of the division.
	/// </summary>
	public class Rack
	{
		/// <summary>
		/// The racks with daily QC at the time (RackName, ...).
		/// </summary>
		public static DataTable GetDailyQCRacks(DateTime testDateTime)
		{
			return DAL.Rack.GetDailyQCRacks(testDateTime);
		}
	}
}
