namespace renrelio.vbecs.Common
{
	/// <summary>
	/// A modification of a blood product, stored as one character (ProductModificationCode);
	/// each value is that character's code.
	/// </summary>
	public enum ProductModification
	{
		AS1 = '1',
		AS3 = '3',
		AS5 = '5',
		CMVNegative = 'C',
		Split = 'D',
		Frozen = 'F',
		Deglycerolized = 'G',
		Rejuvenate = 'J',
		LeukoReduced = 'L',
		Pooled = 'P',
		Irradiated = 'R',
		SCNegative = 'S',
		Thawed = 'T',
		PoolThawCryo = 'U',
		VolumeReduced = 'V',
		CellWashed = 'W',
		Thawed_and_Split = 'Y'
	}
}
