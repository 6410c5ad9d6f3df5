/*
 * Builds an empty table of a blood unit's cost columns; for an update, EmptyTable appends a
 * RowVersion column after the four.
 */
using System;
using System.Data;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// A blood unit's costs.
	/// </summary>
	public class BloodUnitFinance
	{
		public static DataTable GetEmptyBloodUnitFinanceTableSchema(bool isUpdate)
		{
			return ModificationService.EmptyTable("BloodUnitFinance", isUpdate, "BloodUnitFinanceGuid", typeof(Guid), "BloodUnitGuid", typeof(Guid), "UnitCost", typeof(decimal),
				"SpecialTestingCost", typeof(decimal));
		}
	}
}
