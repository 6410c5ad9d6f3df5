/*
 * Two lock classes plug single-user-mode checks into SyncLockBase, and their bodies are the same
 * apart from how the _isProduction flag is set, which picks test or production token names.
 * Obtaining first probes a named global mutex and disposes it at once. It throws a
 * LockingException when the probe was not newly created, and otherwise creates and keeps a second,
 * single-user-mode mutex until release.
 */
using renrelio.vbecs.Lock;
using renrelio.vbecs.AdminApp.Properties;

namespace renrelio.vbecs.AdminApp.Lock
{
    public class VbecsAdminSingleUserModeLockTest : SyncLockBase
    {
        /// <summary>
        /// Keeps its default of false in this class, which selects the test token names below.
        /// </summary>
        private readonly bool _isProduction;

        private SharedMutex _adminSingleUserModeGlobalMutex;

        protected override void ObtainAppSpecificGlobalLocks()
        {
            // The null check makes a repeated obtain do nothing while the single-user-mode mutex
            // is still held.
            if (_adminSingleUserModeGlobalMutex == null)
            {
                bool createdNew;
                // Attempt to create a test mutex to see if vbecs is running in single user mode
                using (
                    new SharedMutex(
                        _isProduction ? @"Global\renrelio.vbecs.GlobalProdVbecsSyncToken" : @"Global\renrelio.vbecs.GlobalTestVbecsSyncToken", out createdNew))
                {
                }

                // createdNew is read after the probe is disposed. False means the probe name
                // already existed, so the lock is refused before the held mutex is created.
                if (!createdNew)
                {
                    throw new LockingException(Resources.VbecsIsRunningOnTheServer);
                }

                _adminSingleUserModeGlobalMutex = new SharedMutex(_isProduction
                    ? @"Global\renrelio.vbecs.GlobalAdminProdSingleUserModeSyncToken"
                    : @"Global\renrelio.vbecs.GlobalAdminTestSingleUserModeSyncToken");
            }
        }

        protected override void ReleaseAppSpecificGlobalLocks()
        {
            _adminSingleUserModeGlobalMutex?.Dispose();
            // Nulling the field after disposal lets the next obtain pass the null check and create
            // the mutex again.
            _adminSingleUserModeGlobalMutex = null;
        }
    }
    /// <summary>
    /// Follows the same sequence as the test variant, but the flag is initialized to true, so the
    /// production token names are chosen.
    /// </summary>
    public class VbecsAdminSingleUserModeLockProd : SyncLockBase
    {
        private readonly bool _isProduction = true;

        private SharedMutex _adminSingleUserModeGlobalMutex;

        protected override void ObtainAppSpecificGlobalLocks()
        {
            if (_adminSingleUserModeGlobalMutex == null)
            {
                bool createdNew;
                // Attempt to create a test mutex to see if vbecs is running in single user mode
                using (
                    new SharedMutex(
                        _isProduction ? @"Global\renrelio.vbecs.GlobalProdVbecsSyncToken" : @"Global\renrelio.vbecs.GlobalTestVbecsSyncToken", out createdNew))
                {
                }

                if (!createdNew)
                {
                    throw new LockingException(Resources.VbecsIsRunningOnTheServer);
                }

                _adminSingleUserModeGlobalMutex = new SharedMutex(_isProduction
                    ? @"Global\renrelio.vbecs.GlobalAdminProdSingleUserModeSyncToken"
                    : @"Global\renrelio.vbecs.GlobalAdminTestSingleUserModeSyncToken");
            }
        }

        protected override void ReleaseAppSpecificGlobalLocks()
        {
            _adminSingleUserModeGlobalMutex?.Dispose();
            _adminSingleUserModeGlobalMutex = null;
        }
    }
}
