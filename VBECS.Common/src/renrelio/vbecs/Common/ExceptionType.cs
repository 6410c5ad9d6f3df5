namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The kind of an exception report, stored as its number; the ET numbers are the names' own,
	/// the others are this project's choice.
	/// </summary>
	public enum ExceptionType
	{
		ET022_ExpiredAntiserumEntered = 22,
		ET029_TestResultsInactivatedbyUser = 29,
		ET032_AntigenDiscrepancy = 32,
		ET036_ReactivityPhaseChanged = 36,
		AboRhInconclusiveTyping = 101,
		EmergencyIssueABORH = 102,
		EmergencyIssueUnitTestInterpDiff = 103,
		InactivatePatientTestQCHighFailure = 104,
		NonStandardPatientTestOverridden = 105,
		PatientAboRhDiscrepancy = 106,
		PatientTestInactivated = 107,
		UsedExpiredReagent = 108,
		ExpiredUnit = 109,
		ModifyQuarantine = 110,
		ModifyBiohazard = 111,
		ExpirationDateExtended = 112
	}
}
