namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The processes workload is recorded for, by their number (WorkloadProcessId).
	/// </summary>
	public enum WorkloadProcessID
	{
		TransfusionReactionWorkup = 21
	}
}
