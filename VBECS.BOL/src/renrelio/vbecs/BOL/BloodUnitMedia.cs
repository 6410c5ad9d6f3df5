/*
 * Carries a unit's media fields, ABO/Rh included, between a wide blood unit row and a save row.
 * Division.Value yields DBNull for any column the row lacks. The row version is read from the
 * prefixed BloodUnitMediaRowVersion column but written back under RowVersion.
 */
using System;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Extensions;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A unit's media: its ABO/Rh, its expiration and the CMV and sickle-cell results.
	/// </summary>
	public class BloodUnitMedia
	{
		public BloodUnitMedia(DataRow bloodUnitRow)
		{
			BloodUnitMediaGuid = Division.Value(bloodUnitRow, "BloodUnitMediaGuid").ToGuid();
			UnitExpirationDate = Division.Value(bloodUnitRow, "UnitExpirationDate").ToDateTime();
			IsCMVNegative = Division.Value(bloodUnitRow, "CmvNegativeIndicator").ToBool(false);
			IsSickleCellNegative = Division.Value(bloodUnitRow, "SickleCellNegativeIndicator").ToBool(false);
			RowVersion = Division.Value(bloodUnitRow, "BloodUnitMediaRowVersion").ToRowversion();
			// The ABO group and Rh type come from two code strings that Utility turns into enums.
			// AboRh has a private setter, and LoadDataRowFromThis does not write it back.
			AboRh = new AboRh(Utility.GetAboFromString(Division.Value(bloodUnitRow, "BloodTypeCode").ToString()),
				Utility.GetRhFromString(Division.Value(bloodUnitRow, "RhFactorCode").ToString()));
		}

		/// <summary>The unit's ABO group and Rh type.</summary>
		public AboRh AboRh { get; private set; }

		public Guid BloodUnitMediaGuid { get; set; }

		public DateTime UnitExpirationDate { get; set; }

		public bool IsCMVNegative { get; set; }

		public bool IsSickleCellNegative { get; set; }

		public byte[] RowVersion { get; private set; }

		public DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			dtRow.SetColumnValueIfExists("BloodUnitMediaGuid", BloodUnitMediaGuid);
			dtRow.SetColumnValueIfExists("UnitExpirationDate", UnitExpirationDate);
			dtRow.SetColumnValueIfExists("CmvNegativeIndicator", IsCMVNegative);
			dtRow.SetColumnValueIfExists("SickleCellNegativeIndicator", IsSickleCellNegative);
			// The division written is the logged-on user's, not one read from the unit row.
			dtRow.SetColumnValueIfExists("DivisionCode", LogonUser.LogonUserDivisionCode);
			dtRow.SetColumnValueIfExists("RowVersion", RowVersion);
			return dtRow;
		}
	}
}
