namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Dispense status of a blood product that a BPS message reports.
	/// </summary>
	public enum HL7BPDispenseStatus
	{
		RELEASED,
		UNITSUITABLE,
		ISSUED
	}
}
