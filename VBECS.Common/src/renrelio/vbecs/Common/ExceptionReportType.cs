namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The kinds of exception report; each names the data set and table of its report data.
	/// </summary>
	public enum ExceptionReportType
	{
		Transfusion,
		InvalidDisposition,
		ReturnIssuedUnit,
		CautionTagBTRF,
		EmergencyIssueUnitTest
	}
}
