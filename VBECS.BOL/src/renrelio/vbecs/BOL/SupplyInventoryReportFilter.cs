namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Which supplies the supply inventory report lists.
	/// </summary>
	public enum SupplyInventoryReportFilter
	{
		All,
		ExpiredOnly,
		NotExpiredOnly,
		NonFIFO
	}
}
