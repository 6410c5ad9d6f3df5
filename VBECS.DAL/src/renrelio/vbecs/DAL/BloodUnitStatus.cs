using System;
using System.Data;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// A blood unit's status and its quarantine and biohazard flags.
	/// </summary>
	public class BloodUnitStatus
	{
		public static DataTable GetEmptyBloodUnitStatusTableSchema(bool isUpdate)
		{
			return ModificationService.EmptyTable("BloodUnitStatus", isUpdate, "BloodUnitStatusGuid", typeof(Guid), "BloodUnitGuid", typeof(Guid), "UnitStatusCode", typeof(string),
				"QuarantineIndicator", typeof(bool), "BiohazardousWarningIndicator", typeof(bool), "DivisionCode", typeof(string));
		}
	}
}
