namespace renrelio.vbecs.Common
{
	/// <summary>
	/// How a division keeps daylight saving time, stored by its number as DaylightSavingsTypeId:
	/// the standard dates, or custom start and end dates of its own.
	/// </summary>
	public enum DaylightSavingsType
	{
		Standard = 1,
		Custom = 2
	}
}
