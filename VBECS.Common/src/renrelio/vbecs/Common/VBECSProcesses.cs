namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The processes (screens) of VBECS, by the number they record as LastUpdateFunctionId.
	/// </summary>
	public enum VBECSProcesses
	{
		MaintainBloodUnit = 101,
		EditUnitFinancialData = 102,
		SearchandAccessionUnits = 103,
		EnterManualTestResults = 104,
		ViewandOverrideCrossmatchIncompatibilities = 105
	}
}
