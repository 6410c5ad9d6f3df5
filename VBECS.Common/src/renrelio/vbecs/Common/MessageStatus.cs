namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Processing status of a message in the HL7 message log.
	/// </summary>
	public enum MessageStatus
	{
		Pending,
		Validated,
		Success,
		Failure
	}
}
