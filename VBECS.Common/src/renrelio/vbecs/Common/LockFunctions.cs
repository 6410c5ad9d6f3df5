namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The function a record lock is taken for, stored by its number as LockFunctionId.
	/// BaseFormLock is a form's own lock, held before the form names a function of its own.
	/// </summary>
	public enum LockFunctions
	{
		BaseFormLock = 0,
		DivisionUserCenter = 1,
		TransfusionReactionWorkup = 2
	}
}
