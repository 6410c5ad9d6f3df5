namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The modification rules a user may override, each recorded with its exception: an expired
	/// unit (BR 26.04), a quarantined unit (BR 26.06), a biohazardous unit (BR 26.42), and a
	/// target expiration date past the one the modification gives.
	/// </summary>
	public enum ModifyBusinessRule
	{
		BR4,
		BR6,
		BR42,
		ExpirationDate
	}
}
