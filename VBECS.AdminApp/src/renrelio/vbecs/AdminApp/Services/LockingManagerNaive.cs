/*
 * No-op locking, registered when UseAppLocking is "false".
 */
using VBECS.Contract.Interfaces;

namespace renrelio.vbecs.AdminApp.Services
{
    public class LockingManagerNaive : ILockingManager
    {
        public void CreateLock() { }

        public void ReleaseLock() { }
    }
}
