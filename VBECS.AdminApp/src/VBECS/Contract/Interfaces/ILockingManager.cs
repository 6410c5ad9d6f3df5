namespace VBECS.Contract.Interfaces
{
	/// <summary>
	/// Takes and gives back a lock of the admin tool (one instance, single-user mode).
	/// </summary>
	public interface ILockingManager
	{
		void CreateLock();

		void ReleaseLock();
	}
}
