namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The phases in which antibody screens and crossmatches are read, stored as one character;
	/// each value is that character's code.
	/// </summary>
	public enum ReactivityPhase
	{
		AllPhases = 'A',
		AHGOnly = 'H'
	}
}
