namespace renrelio.vbecs.Common
{
	/// <summary>
	/// An ABO group as interpreted: O, A, B, AB, I (inconclusive) or NA (not interpreted).
	/// </summary>
	public enum ABO
	{
		NA,
		O,
		A,
		B,
		AB,
		I
	}

	/// <summary>
	/// An Rh type as interpreted: Positive (P), Negative (N), Inconclusive (I) or NA.
	/// </summary>
	public enum RH
	{
		NA,
		Positive,
		Negative,
		Inconclusive
	}
}
