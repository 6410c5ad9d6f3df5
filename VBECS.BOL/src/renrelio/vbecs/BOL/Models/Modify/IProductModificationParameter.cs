using System;

namespace renrelio.vbecs.BOL.Models.Modify
{
	/// <summary>
	/// A division's setting of one product modification: its code and cost.
	/// </summary>
	public interface IProductModificationParameter
	{
		Guid ProductModificationParameterGuid { get; set; }
		string ProductModificationCode { get; set; }
		decimal ProductModificationCost { get; set; }
		string RecordStatusCode { get; set; }
		byte[] RowVersion { get; set; }
	}
}
