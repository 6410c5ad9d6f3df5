using System;
using renrelio.vbecs.GUI.controls;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.admin.GUI
{
    /// <summary>
    /// This class is used by the administration client application to
    /// manage setting single user mode for the entire application that
    /// accesses the database.  The server-side administration client has
    /// the ability to put the VBECS main client application in single
    /// user mode.  This class manages the VBECS main client application
    /// global mutexes and provides the ability to see if the main application
    /// is running on the server, and if not, the ability to lock down the system
    /// for exclusive access to run application wide reports.
    /// 
    /// Also note, that this lock class doesn't obtain any locks during it's
    /// constructor.  This is a departure from the other derived classes of the 
    /// VbecsAppSyncLockBase.  The rational for the redesign is that getting 
    /// the single user mode lock when the admin client is constructed would 
    /// preclude the admin client from changing back and forth from single user
    /// mode and and a normal client.
    /// </summary>
    public class VbecsAdminSingleUserModeLock : VbecsAppSyncLockBase
    {
        /// <summary>
        /// The single-user-mode mutex is kept open for the life of the lock; its existence is what
        /// tells other clients the environment is locked down.
        /// </summary>
        private SharedWin32Mutex _adminTestSingleUserModeGlobalMutex;
        private SharedWin32Mutex _adminProdSingleUserModeGlobalMutex;
        private SharedWin32Mutex _vbecsTestGlobalMutex;
        private SharedWin32Mutex _vbecsProdGlobalMutex;
        private bool _vbecsIsNotRunningOnTheServer;

        #region Ctor

        /// <summary>
        /// Creates a new single user mode lock class.
        /// </summary>
        public VbecsAdminSingleUserModeLock()
        {
        }

        #endregion
        
        #region Implementation of Base Class
        /// <summary>
        /// This override is called by the Ctor.  In this class,
        /// we will not acquire the lock until specifically requested.
        /// The reference to this lock class were the single user lock
        /// is assigned will call the override directly.
        /// </summary>
        protected override void ObtainAppSpecificLocks()
        {
            // "M" selects the test environment mutex names; any other environment type falls to
            // the production names, so only one pair of fields is ever set.
            if (VbecsConfig.Current.EnvironmentType.ToUpper() == "M")
            {
                _adminTestSingleUserModeGlobalMutex = new SharedWin32Mutex(@"Global\renrelio.vbecs.GlobalAdminTestSingleUserModeSyncToken");
                // The out flag is set from whether this call created the mutex; if the main
                // application already holds it, the flag comes back false and
                // IsVbecsRunningOnServer reports true.
                _vbecsTestGlobalMutex = new SharedWin32Mutex(@"Global\renrelio.vbecs.GlobalTestVbecsSyncToken", out _vbecsIsNotRunningOnTheServer);
            }
            else
            {
                _adminProdSingleUserModeGlobalMutex = new SharedWin32Mutex(@"Global\renrelio.vbecs.GlobalAdminProdSingleUserModeSyncToken");
                _vbecsProdGlobalMutex = new SharedWin32Mutex(@"Global\renrelio.vbecs.GlobalProdVbecsSyncToken", out _vbecsIsNotRunningOnTheServer);
            }

            // The main application mutex is only opened to probe for a running client, so it is
            // closed straight away; holding it would look like a running main application to
            // others.
            if (_vbecsTestGlobalMutex != null)
                CloseAndNullifyMutex(ref this._vbecsTestGlobalMutex);
            else
                CloseAndNullifyMutex(ref this._vbecsProdGlobalMutex);
        }

        /// <summary>
        /// This override is called by the IDispose interface implemetation to release the 
        /// mutexes.
        /// </summary>
        protected override void ReleaseAppSpecificLocks()
        {
            // The test single-user mutex being set means the test branch ran; otherwise the
            // production pair is closed, even if neither was obtained.
            if (_adminTestSingleUserModeGlobalMutex != null)
            {
                CloseAndNullifyMutex(ref this._adminTestSingleUserModeGlobalMutex);
                CloseAndNullifyMutex(ref this._vbecsTestGlobalMutex);
            }
            else
            {
                CloseAndNullifyMutex(ref this._adminProdSingleUserModeGlobalMutex);
                CloseAndNullifyMutex(ref this._vbecsProdGlobalMutex);
            }
        }
        
        /// <summary>
        /// This override is called by the finalize method to null the mutexes.
        /// </summary>
        protected override void NullifyAppSpecificLocks()
        {
            // Only references are dropped here, without closing, because this runs from
            // finalization.
            _vbecsProdGlobalMutex = null;
            _vbecsTestGlobalMutex = _adminProdSingleUserModeGlobalMutex = _adminTestSingleUserModeGlobalMutex = null;
        }
#endregion

        #region Public properties

        /// <summary>
        /// This boolean property is used by the administration client to see if
        /// the main VBECS application is running on the server.  If the main VBECS
        /// client goes down due to an un-recoverable error, we would like to lockdown
        /// the administration client to start application wide maintenance.  We need to
        /// give the client the ability to shutdown the main VBECS client so that we can
        /// put ourselves in single user mode.
        /// </summary>
        public bool IsVbecsRunningOnServer => !_vbecsIsNotRunningOnTheServer;
        #endregion
    }
}
