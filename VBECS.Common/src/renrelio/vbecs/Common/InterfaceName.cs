namespace renrelio.vbecs.Common
{
	/// <summary>
	/// HL7 interfaces by name as the interface tables name them, and the listeners that serve them.
	/// </summary>
	public enum InterfaceName
	{
		CPRS,
		PT_MERGE,
		PT_UPDATE,
		BCE_COTS,
		CPRSHL7Listener,
		PatientMergeHL7Listener,
		PatientUpdateHL7Listener
	}
}
