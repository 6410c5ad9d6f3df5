using System.Collections.Generic;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The unit a user picked to modify, with the exceptions he accepted for it.
	/// </summary>
	public class SelectedSourceUnit
	{
		public SelectedSourceUnit(BloodUnit sourceUnit)
		{
			SourceUnit = sourceUnit;
			Exceptions = new List<ModificationException>();
		}

		public BloodUnit SourceUnit { get; private set; }

		public List<ModificationException> Exceptions { get; private set; }
	}
}
