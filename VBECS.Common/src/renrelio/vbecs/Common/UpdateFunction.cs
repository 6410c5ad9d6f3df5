namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The function recorded as LastUpdateFunctionId of the rows it writes.
	/// </summary>
	public enum UpdateFunction
	{
		ADDUPDATE,
		ReceiveHl7Message,
		UpdateHl7MessageLogStatus,
		ReceiveCprsResults,
		MarkUnsatisfactory,
		VbecsEditUsers,
		VbecsUpdateEndPoint,
		TransfusionReactionWorkup,
		MaintainDivision,
		ClearRack,
		ClearResults,
		InactivateTestResults,
		InactivateTestsFailedQCHigh
	}
}
