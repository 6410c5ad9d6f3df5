namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The status of a task, stored as one character; each value is that character's code.
	/// A scheduled report waits Pending, is Running while it prints, and goes back to Scheduled.
	/// An ordered test's task is ReadyForInterpretation, Completed, in Correct(ion) or Corrected,
	/// Inactive or Inactivated (the characters of these are this project's choice).
	/// </summary>
	public enum TaskStatus
	{
		Pending = 'P',
		Running = 'R',
		Scheduled = 'S',
		ReadyForInterpretation = 'I',
		Completed = 'C',
		Correct = 'K',
		Corrected = 'E',
		Inactive = 'N',
		Inactivated = 'X'
	}
}
