namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The status of a task, stored as one character; each value is that character's code.
	/// A scheduled report waits Pending, is Running while it prints, and goes back to Scheduled.
	/// </summary>
	public enum TaskStatus
	{
		Pending = 'P',
		Running = 'R',
		Scheduled = 'S'
	}
}
