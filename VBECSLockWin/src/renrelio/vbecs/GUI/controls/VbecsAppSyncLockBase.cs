namespace renrelio.vbecs.GUI.controls
{
	using System;
    using System.Windows.Forms;


    /// <summary>
    /// VbecsAppSyncLockBase is the perfect place to if a lock is used by multiple applications.
    /// It's a base class that provides concurrency managment for the first attempt to call a child class.
    /// All calls pertining to sychronization occur in a critical region.
    /// </summary>
	public abstract class VbecsAppSyncLockBase : IDisposable
    {
	    private     SharedWin32Mutex	        _globalSyncMutex;
        private     bool                    _isGlobalSyncMutexOwned;
        /// <summary>
        /// The Global\ prefix puts these names in the system-wide namespace, so processes in every
        /// session see the same mutexes.
        /// </summary>
        protected   const string            GlobalMutexAccessSyncToken                      = @"Global\renrelio.vbecs.GlobalAppLockSyncToken";
        protected   const string            GlobalTestVbecsSyncToken                        = @"Global\renrelio.vbecs.GlobalTestVbecsSyncToken";
        protected   const string            GlobalProdVbecsSyncToken                        = @"Global\renrelio.vbecs.GlobalProdVbecsSyncToken";
        protected   const string            GlobalAdminTestSingleUserModeSyncToken          = @"Global\renrelio.vbecs.GlobalAdminTestSingleUserModeSyncToken";
        protected   const string            GlobalAdminProdSingleUserModeSyncToken          = @"Global\renrelio.vbecs.GlobalAdminProdSingleUserModeSyncToken";
        private     const int               GlobalSyncLockWaitTimeoutMs                     = 1000;

	    protected VbecsAppSyncLockBase()
	    {
            _isGlobalSyncMutexOwned = false;

            // The global sync mutex serialises acquisition across processes and is released when
            // the constructor ends. Only the derived class's mutexes outlive it.
            try
            {
                // The global lock is used to provide concurrency management.
                ObtainGlobalLock();
                ObtainAppSpecificLocks();
            }
            finally
            {
                // The finally releases the global mutex even when acquiring the app-specific locks
                // throws. The exception still propagates out of the constructor.
                lock( this )
                {
                    ReleaseGlobalLock();
                }        
            }
	    }

        private void ObtainGlobalLock()
        {
            _globalSyncMutex            = new SharedWin32Mutex( GlobalMutexAccessSyncToken );

            // Ownership is recorded so a release is attempted only after a successful wait.
            // Waiting more than 1000 ms throws.
            if ( !( _isGlobalSyncMutexOwned = _globalSyncMutex.WaitOne( GlobalSyncLockWaitTimeoutMs, false ) ) )
                throw new ApplicationException( "TimedOutWhileWaitingForGlobalSyncLock" );
        }

        private void ReleaseGlobalLock()
        {
            if ( _globalSyncMutex == null )
                return;

            if ( _globalSyncMutex != null )
            {
                // Win32 fails ReleaseMutex when it is called from a thread that does not own the
                // mutex.
                if  ( _isGlobalSyncMutexOwned )
                    _globalSyncMutex.ReleaseMutex();

                CloseAndNullifyMutex( ref _globalSyncMutex );
                _isGlobalSyncMutexOwned = false;
            }
        }

        /// <summary>
        /// Exists and been defined so that dispose is always called.
        /// </summary>
        ~VbecsAppSyncLockBase()
        {
            // With false, only references are dropped, because the mutex objects may already have
            // been finalized.
            Dispose( false );
        }

        #region IDisposable Members

        public void Dispose()
        {
            // If the programmer calls dispose() then the object can be in a fully known state
            // since he knows when the object is no longer used. This means it's not necessary to 
            // have the GC call the Finalize() method aka destructor. We call GC.SuppressFinalize to 
            // tell the GC that it's not necessary to call the destructor.
            GC.SuppressFinalize( this );          
            Dispose( true );
        }

        /// <summary>
        /// Release any global manages resources repeatedly.
        /// </summary>
        private void Dispose( bool disposing )
        {
            // Repeated calls are harmless: the fields are null after the first call, and the
            // release helpers return on null.
            lock( this )
            {
                if  ( disposing )
                {
                    ReleaseGlobalLock();
                    ReleaseAppSpecificLocks();
                }

                _globalSyncMutex            = null;
                NullifyAppSpecificLocks();
            }
        }

	    /// <summary>
	    /// Taking the field by ref nulls the caller's reference, so a second close is a no-op.
	    /// </summary>
	    protected void CloseAndNullifyMutex( ref SharedWin32Mutex mutexToNullify )
	    {
	        if  ( mutexToNullify == null )
	            return;

		    mutexToNullify.Close();
            mutexToNullify          = null;
        }
        #endregion


        protected abstract void ObtainAppSpecificLocks();
        protected abstract void ReleaseAppSpecificLocks();
        protected abstract void NullifyAppSpecificLocks();
    }
}
