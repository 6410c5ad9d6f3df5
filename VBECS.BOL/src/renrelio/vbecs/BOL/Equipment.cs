using System;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A piece of equipment a modification used.
	/// </summary>
	public class Equipment
	{
		public Equipment(Guid equipmentGuid)
		{
			EquipmentGuid = equipmentGuid;
		}

		public Guid EquipmentGuid { get; private set; }
	}
}
