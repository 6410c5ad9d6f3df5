/*
 * Takes a single-user lock whose type depends on whether the user's environment is production. The
 * environment is read once, at construction.
 */
using VBECS.ClientDomain;
using VBECS.Common2.ClientContext;
using VBECS.Contract.Interfaces;
using renrelio.vbecs.Lock;

namespace renrelio.vbecs.AdminApp.Services
{
    public class LockingManagerSingleUser : ILockingManager
    {
        private readonly bool _isProduction;
        private SyncLockBase _lock;

        public LockingManagerSingleUser(IUserContext userContext)
        {
            _isProduction = userContext.VbecsEnvironment.IsProduction;
        }

        public void CreateLock()
        {
            // The cast gives both branches the common type SyncLockBase.
            _lock = !_isProduction
                ? new Lock.VbecsAdminSingleUserModeLockTest()
                : (SyncLockBase)new Lock.VbecsAdminSingleUserModeLockProd();
        }

        public void ReleaseLock()
        {
            _lock?.Dispose();
        }
    }
}
