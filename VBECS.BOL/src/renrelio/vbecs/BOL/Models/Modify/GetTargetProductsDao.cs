using System;

namespace renrelio.vbecs.BOL.Models.Modify
{
	/// <summary>
	/// Class used to DB SP GetTargetBloodProducts: a product a modification makes, the method
	/// that makes it (1 open, 0 closed) and the hours its units keep.
	/// </summary>
	public class GetTargetProductsDao
	{
		public Guid BloodProductGUID { get; set; }

		public Int32 MethodSelect { get; set; }

		public Int32 ExpirationHours { get; set; }
	}
}
