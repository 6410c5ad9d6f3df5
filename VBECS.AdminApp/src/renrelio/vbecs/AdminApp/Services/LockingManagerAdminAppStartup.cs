/*
 * Holds the startup lock object from CreateLock until ReleaseLock disposes it.
 */
using VBECS.Contract.Interfaces;

namespace renrelio.vbecs.AdminApp.Services
{
    public class LockingManagerAdminAppStartup : ILockingManager
    {
        private Lock.VbecsAdminAppStartupLock _lock;

        public void CreateLock()
        {
            _lock = new Lock.VbecsAdminAppStartupLock();
        }

        public void ReleaseLock()
        {
            // Does nothing if CreateLock was never called.
            _lock?.Dispose();
        }
    }
}
