namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Dispense status of a blood product that a BPS message reports. The modification screens'
	/// names stand for the same statuses: a source unit's assignment released, the new unit drawn
	/// from it assigned (suitable) to the patient, dispensed (issued) or completed as a pool.
	/// </summary>
	public enum HL7BPDispenseStatus
	{
		RELEASED,
		UNITSUITABLE,
		ISSUED,
		Released = RELEASED,
		DrawnIssued = UNITSUITABLE,
		Dispensed = ISSUED,
		Completed = UNITSUITABLE
	}
}
