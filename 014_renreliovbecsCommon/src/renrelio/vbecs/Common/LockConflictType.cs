namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Why a record could not be locked; the data layer marks a lock it finds with the default.
	/// </summary>
	public enum LockConflictType
	{
		LockConflictDefault
	}
}
