namespace renrelio.vbecs.admin.GUI
{
	using System.Windows.Forms;

    using renrelio.vbecs.GUI.controls;

    /// <summary>
    /// Responsible for preventing multiple instances of the admin application from running and optionally preventing
    /// any VBECS application from running.
    /// </summary>
    public class VbecsAdminSingleUserModeLock : VbecsAppSyncLockBase
    {
        private   SharedWin32Mutex  _adminTestSingleUserModeGlobalMutex, _adminProdSingleUserModeGlobalMutex, _vbecsTestGlobalMutex, _vbecsProdGlobalMutex;
        private   bool              _vbecsTestIsNotRunningOnTheServer, _vbecsProdIsNotRunningOnTheServer;

        public VbecsAdminSingleUserModeLock()
        {;}

        /// <summary>
        /// Obtains exlusive locks for the admin app and another lock for single user mode.
        /// It also checks to determine if VBECS is currently running and sets a flag if
        /// it is. Consumer of this class should inspect IsVbecsRunningOnServer flag
        /// when acquiring the app specific locks.
        /// </summary>
        protected override void ObtainAppSpecificLocks()
        {
            // This runs from the base constructor while the global sync mutex is held, so another
            // process doing the same cannot interleave with these existence checks. The derived
            // constructor body has not run yet.
            _adminTestSingleUserModeGlobalMutex         = new SharedWin32Mutex(GlobalAdminTestSingleUserModeSyncToken);
            // The out flag is true only if this call created the mutex, meaning no other process
            // had it open.
            _vbecsTestGlobalMutex                       = new SharedWin32Mutex(GlobalTestVbecsSyncToken, out _vbecsTestIsNotRunningOnTheServer);
            _adminProdSingleUserModeGlobalMutex         = new SharedWin32Mutex(GlobalAdminProdSingleUserModeSyncToken);
            _vbecsProdGlobalMutex                       = new SharedWin32Mutex(GlobalProdVbecsSyncToken, out _vbecsProdIsNotRunningOnTheServer);

            // The VBECS mutexes are closed at once because only the existence test was needed. The
            // admin mutexes stay open until disposal.
            CloseAndNullifyMutex( ref _vbecsTestGlobalMutex );               // We don't really want to acquire this lock.
            CloseAndNullifyMutex( ref _vbecsProdGlobalMutex );               // We don't really want to acquire this lock.
	    }

        /// <summary>
        /// Releases locks obtained. Specific resources are more important than garbage collection.
        /// </summary>
        protected override void ReleaseAppSpecificLocks()
        {
            CloseAndNullifyMutex( ref _adminTestSingleUserModeGlobalMutex );
            // The VBECS mutexes are already null here, and CloseAndNullifyMutex skips null.
            CloseAndNullifyMutex( ref _vbecsTestGlobalMutex );
            CloseAndNullifyMutex( ref _adminProdSingleUserModeGlobalMutex );
            CloseAndNullifyMutex( ref _vbecsProdGlobalMutex );
        }

        /// <summary>
        /// Is called to set the instance references to null.
        /// </summary>
        protected override void NullifyAppSpecificLocks()
        {
            _vbecsTestGlobalMutex                       = _vbecsProdGlobalMutex                    = null;
            _adminTestSingleUserModeGlobalMutex         = _adminProdSingleUserModeGlobalMutex      = null;
        }

        public bool IsVbecsRunningOnServer
        {
            get
            {
                return ( !_vbecsTestIsNotRunningOnTheServer
                    || !_vbecsProdIsNotRunningOnTheServer ) ;
            }
        }
    }
}
