namespace renrelio.vbecs.Common
{
	/// <summary>
	/// A function a user's role may be granted, stored by its number as RoleFunctionId.
	/// </summary>
	public enum FunctionCode
	{
		IssueBagsWithAntigenNEG = 1,
		UseExpiredUnits = 2
	}
}
