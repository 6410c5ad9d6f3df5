using System;
using System.Data;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// A blood unit's media: its expiration and the CMV and sickle-cell results.
	/// </summary>
	public class BloodUnitMedia
	{
		public static DataTable GetEmptyBloodUnitMediaTableSchema(bool isUpdate)
		{
			return ModificationService.EmptyTable("BloodUnitMedia", isUpdate, "BloodUnitMediaGuid", typeof(Guid), "BloodUnitGuid", typeof(Guid), "UnitExpirationDate", typeof(DateTime),
				"CmvNegativeIndicator", typeof(bool), "SickleCellNegativeIndicator", typeof(bool), "DivisionCode", typeof(string));
		}
	}
}
