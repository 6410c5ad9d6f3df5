using System;

namespace renrelio.vbecs.Lock
{
	/// <summary>
	/// A lock of the admin tool held across processes: the constructor takes the application's
	/// locks while holding the global sync mutex (so two programs never take them at once), and
	/// Dispose gives them back. Locks taken before a refusal are given back at once.
	/// </summary>
	public abstract class SyncLockBase : IDisposable
	{
		private const string GlobalMutexAccessSyncToken = @"Global\renrelio.vbecs.GlobalAppLockSyncToken";
		private const int GlobalSyncLockWaitTimeoutMs = 1000;

		private bool _disposed;

		protected SyncLockBase()
		{
			using (SharedMutex globalSyncMutex = new SharedMutex(GlobalMutexAccessSyncToken))
			{
				if (!globalSyncMutex.WaitOne(GlobalSyncLockWaitTimeoutMs))
					throw new LockingException("TimedOutWhileWaitingForGlobalSyncLock");
				try
				{
					ObtainAppSpecificGlobalLocks();
				}
				catch
				{
					ReleaseAppSpecificGlobalLocks();
					throw;
				}
				finally
				{
					globalSyncMutex.ReleaseMutex();
				}
			}
		}

		protected abstract void ObtainAppSpecificGlobalLocks();

		protected abstract void ReleaseAppSpecificGlobalLocks();

		public void Dispose()
		{
			if (!_disposed)
			{
				ReleaseAppSpecificGlobalLocks();
				_disposed = true;
			}
		}
	}
}
