namespace renrelio.vbecs.Common
{
	/// <summary>
	/// What a workload event is recorded against: a blood unit, or something the application
	/// keeps (a supply lot); the GUIDs of the event name it.
	/// </summary>
	public enum WorkloadTransactionType
	{
		Unit,
		GeneratedByApplication
	}
}
