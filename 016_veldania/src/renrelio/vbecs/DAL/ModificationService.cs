using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The modifications of blood units (thaw, irradiate, wash, split and the rest).
	/// </summary>
	public class ModificationService
	{
		/// <summary>
		/// The modifications made in the logged-on division between the dates, with their costs.
		/// </summary>
		public static DataTable GetUnitModifications(DateTime startDate, DateTime endDate)
		{
			return StoredProcedure.GetDataTable("dbo.spGetUnitModifications",
				StoredProcedure.MakeParameter("@startdate", startDate),
				StoredProcedure.MakeParameter("@enddate", endDate),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
		}
	}
}
