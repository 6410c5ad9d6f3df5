namespace renrelio.vbecs.Common
{
	/// <summary>
	/// How a division tests patients: a full service, or a transfusion service only.
	/// </summary>
	public enum PatientTestingConfiguration
	{
		FullService,
		TransfusionService
	}
}
