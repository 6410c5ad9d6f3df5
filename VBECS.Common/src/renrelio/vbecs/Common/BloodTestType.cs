namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The blood test types the code tells apart, by their BloodTestTypeId.
	/// </summary>
	public enum BloodTestType
	{
		ABO = 1,
		RH = 2,
		ABORh = 3,
		ABOConfirmation = 4,
		Confirmation = 5,
		ConfirmationABORh = 6,
		RepeatConfirmation = 7
	}
}
