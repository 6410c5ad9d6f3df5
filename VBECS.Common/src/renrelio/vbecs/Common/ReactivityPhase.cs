namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The phases in which a division reads antibody screens and crossmatches, stored as one
	/// character (ReactivityPhaseCode); each value is that character's code. All phases begin
	/// with immediate spin and room temperature (IS_RT); the other choice is AHG only.
	/// A test result's phase is stored as a number (1 to 7; the numbers are this project's
	/// choice): the phases read of an antigen typing, QC typing, and tube or solid-phase/gel
	/// antibody screens.
	/// </summary>
	public enum ReactivityPhase
	{
		AllPhases = 'A',
		IS_RT = AllPhases,
		IS_AHG = 'H',
		IS = 1,
		RoomTemperature = 2,
		ThirtyseventhC = 3,
		AHG = 4,
		QC = 5,
		Tube = 6,
		SolidGel = 7
	}
}
