/*
 * Adds one named global mutex for the admin app to the SyncLockBase lock sequence. It throws a
 * LockingException when the mutex constructor's out flag shows it was not newly created, and
 * release disposes the mutex if one was made.
 */
using renrelio.vbecs.Lock;
using renrelio.vbecs.AdminApp.Properties;

namespace renrelio.vbecs.AdminApp.Lock
{
    public class VbecsAdminAppStartupLock : SyncLockBase
    {
        protected const string GlobalAdminSyncToken = @"Global\renrelio.vbecs.GlobalAdminSyncToken";

        private SharedMutex _adminGlobalMutex;

        protected override void ObtainAppSpecificGlobalLocks()
        {
            bool createdNew;

            _adminGlobalMutex = new SharedMutex(GlobalAdminSyncToken, out createdNew);

            if (!createdNew)
            {
                throw new LockingException(Resources.AnotherInstanceOfVbecsAdminIsRunning);
            }
        }

        protected override void ReleaseAppSpecificGlobalLocks() => _adminGlobalMutex?.Dispose();
    }
}
