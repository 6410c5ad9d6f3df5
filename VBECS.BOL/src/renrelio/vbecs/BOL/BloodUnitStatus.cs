/*
 * Carries a unit's status fields between a wide blood unit row and a save row. Division.Value
 * yields DBNull for any column the row lacks. The row version comes from the prefixed
 * BloodUnitStatusRowVersion column and goes back under RowVersion. Only the status guid and code
 * can be changed after loading.
 */
using System;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Extensions;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A unit's status and its quarantine and biohazard flags.
	/// </summary>
	public class BloodUnitStatus
	{
		public BloodUnitStatus(DataRow bloodUnitRow)
		{
			BloodUnitStatusGuid = Division.Value(bloodUnitRow, "BloodUnitStatusGuid").ToGuid();
			// The stored code is one character cast straight to the enum, so the enum's values
			// must equal those characters.
			UnitStatusCode = (UnitStatusCode)Division.Value(bloodUnitRow, "UnitStatusCode").ToChar();
			UnitStatusText = Division.Value(bloodUnitRow, "UnitStatusText").ToString();
			QuarantineIndicator = Division.Value(bloodUnitRow, "QuarantineIndicator").ToBool(false);
			BiohazardousWarningIndicator = Division.Value(bloodUnitRow, "BiohazardousWarningIndicator").ToBool(false);
			RowVersion = Division.Value(bloodUnitRow, "BloodUnitStatusRowVersion").ToRowversion();
		}

		public Guid BloodUnitStatusGuid { get; set; }

		public UnitStatusCode UnitStatusCode { get; set; }

		public string UnitStatusText { get; private set; }

		public bool QuarantineIndicator { get; private set; }

		public bool BiohazardousWarningIndicator { get; private set; }

		public byte[] RowVersion { get; private set; }

		public DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			dtRow.SetColumnValueIfExists("BloodUnitStatusGuid", BloodUnitStatusGuid);
			// The code goes back as its character turned into a string. UnitStatusText is read but
			// never written back.
			dtRow.SetColumnValueIfExists("UnitStatusCode", Utility.GetUnitStatusCodeCharFromEnum(UnitStatusCode).ToString());
			dtRow.SetColumnValueIfExists("QuarantineIndicator", QuarantineIndicator);
			dtRow.SetColumnValueIfExists("BiohazardousWarningIndicator", BiohazardousWarningIndicator);
			dtRow.SetColumnValueIfExists("DivisionCode", LogonUser.LogonUserDivisionCode);
			dtRow.SetColumnValueIfExists("RowVersion", RowVersion);
			return dtRow;
		}
	}
}
