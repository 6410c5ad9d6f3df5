namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Status of a record, stored as one character in its RecordStatusCode column; each value is
	/// that character's code (Inactive is 'X', 88).
	/// </summary>
	public enum RecordStatusCode
	{
		Active = 'A',
		Current = 'C',
		Deleted = 'D',
		TestResultInvalidated = 'I',
		LocalEnabled = 'L',
		Modified = 'M',
		New = 'N',
		Inactive = 'X'
	}
}
