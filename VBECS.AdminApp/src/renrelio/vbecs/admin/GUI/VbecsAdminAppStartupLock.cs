using renrelio.vbecs.GUI.controls;

namespace renrelio.vbecs.admin.GUI
{
    /// <summary>
    /// This class is used by the administration client application at startup
    /// to find out whether another instance of the administration client is
    /// already running on the server.
    /// </summary>
    public class VbecsAdminAppStartupLock : VbecsAppSyncLockBase
    {
        /// <summary>
        /// Name of the global mutex held by a running administration client.
        /// </summary>
        protected const string GlobalAdminSyncToken = @"Global\renrelio.vbecs.GlobalAdminSyncToken";

        /// <summary>
        /// Held until disposal so later admin clients see it as already existing.
        /// </summary>
        private SharedWin32Mutex _adminGlobalMutex;
        private bool _adminIsNotRunningOnServer;

        #region Ctor

        /// <summary>
        /// Creates a new startup lock class.
        /// </summary>
        public VbecsAdminAppStartupLock()
        {
        }

        #endregion

        #region Implementation of Base Class
        /// <summary>
        /// Acquires the administration client global mutex.
        /// </summary>
        protected override void ObtainAppSpecificLocks()
        {
            // The out flag comes back true only when this call created the mutex, meaning no other
            // administration client held it; a second instance gets false.
            _adminGlobalMutex = new SharedWin32Mutex(GlobalAdminSyncToken, out _adminIsNotRunningOnServer);
        }

        /// <summary>
        /// This override is called by the IDispose interface implemetation to release the 
        /// mutex.
        /// </summary>
        protected override void ReleaseAppSpecificLocks()
        {
            CloseAndNullifyMutex(ref this._adminGlobalMutex);
        }

        /// <summary>
        /// This override is called by the finalize method to null the mutex.
        /// </summary>
        protected override void NullifyAppSpecificLocks()
        {
            // References are cleared without closing because this runs from finalization.
            _adminGlobalMutex = null;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Indicates whether another administration client is already running on the server.
        /// </summary>
        public bool IsAdminAppRunningOnServer => !_adminIsNotRunningOnServer;
        #endregion
    }
}
