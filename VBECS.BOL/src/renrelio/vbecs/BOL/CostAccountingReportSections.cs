namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The sections of the cost accounting report, each with its own data.
	/// </summary>
	public enum CostAccountingReportSections
	{
		MainReport,
		IncomingShipments,
		OutgoingShipments,
		UnitModifications,
		OffSiteABIDs,
		DiscardedUnits,
		InactivatedUnits
	}
}
