using System;
using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The reagent racks of the division.
	/// </summary>
	public class Rack
	{
		public Rack(Guid rackGuid)
		{
			RackName = DAL.Rack.GetRack(rackGuid)["RackName"].ToString().Trim();
		}

		public string RackName { get; private set; }

		/// <summary>
		/// The racks with daily QC at the time (RackName, ...).
		/// </summary>
		public static DataTable GetDailyQCRacks(DateTime testDateTime)
		{
			return DAL.Rack.GetDailyQCRacks(testDateTime);
		}
	}
}
