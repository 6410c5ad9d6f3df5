using System;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A blood product a modification's new units take; none chosen while its GUID is empty.
	/// </summary>
	public class BloodProduct
	{
		public Guid BloodProductGuid { get; set; }
	}
}
