/*
 * Carries a unit's cost fields between a wide blood unit row and a save row. The constructor reads
 * through Division.Value, which yields DBNull for any column the row lacks.
 */
using System;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Extensions;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A unit's costs; a unit cost not yet set reads -1.
	/// </summary>
	public class BloodUnitFinance
	{
		public BloodUnitFinance(DataRow bloodUnitRow)
		{
			BloodUnitFinanceGuid = Division.Value(bloodUnitRow, "BloodUnitFinanceGuid").ToGuid();
			UnitCost = Division.Value(bloodUnitRow, "UnitCost").ToDecimal(-1);
			SpecialTestingCost = Division.Value(bloodUnitRow, "SpecialTestingCost").ToDecimal(0);
			// The row version comes from a prefixed column because the unit row carries one for
			// each part. LoadDataRowFromThis writes it back under the plain RowVersion column.
			RowVersion = Division.Value(bloodUnitRow, "BloodUnitFinanceRowVersion").ToRowversion();
		}

		public Guid BloodUnitFinanceGuid { get; set; }

		public decimal UnitCost { get; set; }

		public decimal SpecialTestingCost { get; set; }

		public byte[] RowVersion { get; private set; }

		public DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			dtRow.SetColumnValueIfExists("BloodUnitFinanceGuid", BloodUnitFinanceGuid);
			dtRow.SetColumnValueIfExists("UnitCost", UnitCost);
			dtRow.SetColumnValueIfExists("SpecialTestingCost", SpecialTestingCost);
			dtRow.SetColumnValueIfExists("RowVersion", RowVersion);
			return dtRow;
		}
	}
}
