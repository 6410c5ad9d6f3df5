namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The processes workload is recorded for, by their number (WorkloadProcessId).
	/// </summary>
	public enum WorkloadProcessID
	{
		Invalid = 0,
		Deglycerolize = 1,
		Frozen = 2,
		Irradiated = 3,
		Leukoreduced = 4,
		Rejuvenate = 5,
		Thaw = 6,
		VolumeReduced = 7,
		Washed = 8,
		SplitUnit = 9,
		ReceiveSupplies = 10,
		AdjustSupply = 11,
		TransfusionReactionWorkup = 21
	}
}
