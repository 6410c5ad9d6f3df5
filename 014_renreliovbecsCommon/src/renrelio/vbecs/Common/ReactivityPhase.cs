namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The phases in which a division reads antibody screens and crossmatches, stored as one
	/// character (ReactivityPhaseCode); each value is that character's code. All phases begin
	/// with immediate spin and room temperature (IS_RT); the other choice is AHG only.
	/// </summary>
	public enum ReactivityPhase
	{
		AllPhases = 'A',
		IS_RT = AllPhases,
		IS_AHG = 'H'
	}
}
