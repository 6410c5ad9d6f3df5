namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The status of a blood unit, stored as one character; each value is that character's code.
	/// </summary>
	public enum UnitStatusCode
	{
		InventoryValid = 'A',
		LabelVerificationFailed = 'L',
		AwaitingConfirmationstatusValid = 'P',
		AssignedValid = 'S',
		Transfused = 'T'
	}
}
