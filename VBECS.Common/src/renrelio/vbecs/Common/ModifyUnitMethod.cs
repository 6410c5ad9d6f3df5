namespace renrelio.vbecs.Common
{
	/// <summary>
	/// How a unit is modified: in an open or a closed system, or through a sterile connecting
	/// device (SCD); stored as one character (ModificationMethodCode), each value is that
	/// character's code. Invalid is a method not chosen yet.
	/// </summary>
	public enum ModifyUnitMethod
	{
		Invalid = ' ',
		Closed = 'C',
		Open = 'O',
		SCDTransfer = 'S'
	}
}
