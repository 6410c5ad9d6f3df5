using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace renrelio.vbecs.Lock
{
	/// <summary>
	/// A named mutex every user of the machine may open; holding it open marks its token taken.
	/// </summary>
	public class SharedMutex : IDisposable
	{
		private readonly Mutex _mutex;

		public SharedMutex(string name)
		{
			bool createdNew;
			_mutex = Create(name, out createdNew);
		}

		/// <summary>
		/// createdNew tells whether the token was free (no one held the mutex open).
		/// </summary>
		public SharedMutex(string name, out bool createdNew)
		{
			_mutex = Create(name, out createdNew);
		}

		private static Mutex Create(string name, out bool createdNew)
		{
			MutexSecurity security = new MutexSecurity();
			security.AddAccessRule(new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow));
			return new Mutex(false, name, out createdNew, security);
		}

		public bool WaitOne(int millisecondsTimeout)
		{
			return _mutex.WaitOne(millisecondsTimeout, false);
		}

		public void ReleaseMutex()
		{
			_mutex.ReleaseMutex();
		}

		public void Dispose()
		{
			_mutex.Close();
		}
	}
}
