using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The reagent racks of the division.
	/// </summary>
	public class Rack
	{
		/// <summary>
		/// The racks of the logged-on division with daily QC at the time.
		/// </summary>
		public static DataTable GetDailyQCRacks(DateTime testDateTime)
		{
			return StoredProcedure.GetDataTable(VbecsStoredProcs.GetDailyQCRacks.StoredProcName,
				StoredProcedure.MakeParameter(VbecsStoredProcs.GetDailyQCRacks.divisioncode, LogonUser.LogonUserDivisionCode),
				StoredProcedure.MakeParameter(VbecsStoredProcs.GetDailyQCRacks.testdatetime, testDateTime));
		}

		public static DataRow GetRack(Guid rackGuid)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetRack", StoredProcedure.MakeParameter("@rackguid", rackGuid));
		}
	}
}
