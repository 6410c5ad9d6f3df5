namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Whether an HL7 interface is switched on.
	/// </summary>
	public enum InterfaceActiveStatus
	{
		INACTIVE,
		ACTIVE
	}
}
