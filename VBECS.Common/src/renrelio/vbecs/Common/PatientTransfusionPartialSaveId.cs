namespace renrelio.vbecs.Common
{
	/// <summary>
	/// How far a transfusion reaction workup has been saved, in the order its tabs are done:
	/// the specimen checks, then the implicated units, the symptoms and the serologic tests, and
	/// last the finalized workup.
	/// PreAndPostSpecimenOnly ends a workup with its specimen checks (no unit was implicated).
	/// </summary>
	public enum PatientTransfusionPartialSaveId
	{
		None = 0,
		Partial_SpecimenChecksOnly = 1,
		PreAndPostSpecimenOnly = 2,
		Partial_ImplicatedUnits = 3,
		Partial_Symptoms = 4,
		Partial_SerologicTests = 5,
		Complete = 6
	}
}
