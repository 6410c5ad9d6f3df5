using System;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using System.Windows.Forms;
using renrelio.vbecs.Common.Extensions;

namespace renrelio.vbecs.GUI
{
    using renrelio.vbecs.BOL;
    using renrelio.vbecs.Common;
    using renrelio.vbecs.Common.Log;
    using static renrelio.vbecs.Common.StrRes;
    using renrelio.vbecs.DAL.VistALink.Client;
    using renrelio.vbecs.ExceptionManagement;
    using renrelio.vbecs.GUI.controls;
    using VBECS.Shared.AppServices;

	/// <summary>
	/// Application main form, parent for all MDI forms enhanced with exception handling for all forms
	/// </summary>
	public class FrmAppMainFormBase : VbecsBaseForm
	{
		private static ILogger _logger;
        private static ILogger _eventsLogger;

        /// <summary>
        /// Resolved on first use and cached in the static field; the check-then-assign is not
        /// locked, so two threads racing here may each resolve a logger, and the last write wins.
        /// </summary>
        private static ILogger Logger
        {
            get
            {
                // The logger is keyed by the declaring type of this getter, so entries carry this
                // base class's type even when raised from a derived form.
                return _logger ??
                    (_logger = LogManager.Instance().LoggerLocator.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType));
            }
        }

        private static ILogger EventsLogger
        {
            // A second sink named "SystemEvents"; recoverable and fatal errors are written to both
            // loggers so either log shows them.
            get { return _eventsLogger ?? (_eventsLogger = LogManager.Instance().LoggerLocator.GetLogger("SystemEvents")); }
        }

        #region Instance data members
		/// <summary>
		/// Application main form - used for cleanups
		/// </summary>
		private static FrmAppMainFormBase _appMainForm = null;
		/// <summary>
		/// Application shutdown flag - is set when shutdown process begins
		/// </summary>
		private static bool _appShutdownInProgress = false;
		/// <summary>
		/// Flag to check if application shutdown cleanup has already started
		/// </summary>
		private static bool _appShutdownCleanupStarted = false;
		/// <summary>
		/// Thread-safety lock used by singleton getter
		/// </summary>
		private static Object _appThreadSafetyLock = new object();
		/// <summary>
		/// Flag that is set if DB connectivity error caused fatal exception - to bypass DB cleanup
		/// SQL errors are so damaging to ADO.NET INstance that time-out occurs during cleanup forcing ugly warning behavior
		/// </summary>
		private static bool _dbUnavailableFlag = false;
		/// <summary>
		/// A flag that is used to turn-off the exit confirmation message. Application main form
		/// Sets this flag when confirmation is displayed, and by the other code when confirmation 
		/// is not needed.
		/// </summary>
		private static bool _dontAskForAppExitConfirmation = false;
		/// <summary>
		/// Currently active dialog (if any) - used only for dialogs to receive error messages related
		/// to recoverable exceptions
		/// IMPORTANT: dialogs that use this library will need to register them, and we may face modal 
		/// dialog re-triggering issue if dialog is triggered while form is active, but form needs to
		/// be modal - this would occurr only on pending issues that imply wrong forms design not 
		/// framework that does not implement this
		/// </summary>
		private static Form _activeDialog = null;
		/// <summary>
		/// Member for App main form protected property
		/// </summary>
		protected static FrmAppMainFormBase AppMainForm
		{
			// The read is unlocked; only writes take the lock, so a reader may briefly see the
			// previous form.
			get { return _appMainForm; }
			set
			{
				// The same lock guards the shutdown flags, so setting the main form can wait
				// behind a shutdown in progress.
				lock(_appThreadSafetyLock)
					_appMainForm = value;
			}
		}

		/// <summary>
		/// Protected property used by derived forms to turn-off ExitConfirmation message box
		/// </summary>
		protected static bool DontAskForAppExitConfirmation
		{
			get{return _dontAskForAppExitConfirmation;}
			set
			{
				// Set to true by the fatal-error path before exiting, so no exit confirmation can
				// block an abnormal shutdown.
				lock(_appThreadSafetyLock)
					_dontAskForAppExitConfirmation = value;
			}
		}
		#endregion Instance data members

		#region Overridable implementations for both main and child forms
		/// <summary>
		/// Called on main form only - overridable implementation to stop all main form worker threads:
		/// need to implement in derived classes based on hierarchy of the predecessor classes.
		/// Cleanups are performed in LIFO order, so that classes that are responsible for initializiaton,
		/// are responsible for cleanups too
		/// </summary>
		protected virtual void StopAllWorkerThreads(){}

		/// <summary>
		/// Called on main form only - overridable implementation to stop all main form timers:
		/// need to implement in derived classes based on hierarchy of the predecessor classes.
		/// Cleanups are performed in LIFO order, so that classes that are responsible for initializiaton,
		/// are responsible for cleanups too
		/// </summary>
		protected virtual void StopAllTimers(){}
		#endregion Overridable implementations for both main and child forms

		#region Dispose
		/// <summary>
		/// Releases the unmanaged resources used by the form and optionally releases the managed resources. 
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing ) 
		{
			if(disposing) 		 
			{
                // Unlock code is not bypassed here, so disposing the main form normally releases
                // the user's record locks, unless a DB connectivity failure was recorded.
                PerformApplicationShutdownCleanup(false);
			}

			base.Dispose (disposing);
		}
		#endregion

		#region Unhandledexceptionhandling

        protected static void InitializeGlobalExceptionHandling()
        {
            // Must run before Application.Run so that exceptions raised while the first form loads
            // already reach the handlers.
            AttachUnhandledExceptionHandlers();
        }

		/// <summary>
		/// Attaches main form to all 3 types of unhandled exceptions modality of the error reporting required:
		/// - exceptions from worker threads
		/// - exceptions from GUI thread source from Windows.Forms.Application.Run(Form);
		/// - unobserved exceptions from background tasks
		/// </summary>
		private static void AttachUnhandledExceptionHandlers()
		{
			// Handles unhandled exceptions from non-Gui threads including threads that we start
			AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

			// Handles unhandled exceptions from GUI thread even if thrown from Gui Dispatching loop
			Application.ThreadException += OnGuiUnhandledException;

            // Handles unobserved exceptions from background tasks
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
		}

		/// <summary>
		/// Detaches main form from all 3 types of unhandled exceptions modality
		/// </summary>
		private static void DetachUnhandledExceptionHandlers()
		{
			// Handles unhandled exceptions from non-Gui threads including threads that we start
			AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;

			// Handles unhandled exceptions from GUI thread even if thrown from Gui Dispatching loop
			Application.ThreadException -= OnGuiUnhandledException;

            // Handles unobserved exceptions from background tasks
            TaskScheduler.UnobservedTaskException -= TaskSchedulerOnUnobservedTaskException;
		}

        static void TaskSchedulerOnUnobservedTaskException(object sender,
            UnobservedTaskExceptionEventArgs e)
        {
            // Unobserved task exceptions go through the same recoverable/fatal split as UI and
            // thread exceptions, so a faulted task that nobody awaited can still shut the
            // application down.
            AggregateException flattened = e.Exception.Flatten();
            e.SetObserved();
            HandleUnhandledException(flattened.InnerExceptions.Count == 1 ? flattened.InnerException : e.Exception);
        }


        protected static void OnUnhandledException(object sender, 
			UnhandledExceptionEventArgs e)
		{
            // ExceptionObject is typed object because non-CLS exceptions can arrive here; the
            // handlers below accept object for that reason.
            HandleUnhandledException(e.ExceptionObject);
		}

		private static void OnGuiUnhandledException(object sender,
			System.Threading.ThreadExceptionEventArgs e)
		{
            HandleUnhandledException(e.Exception);
		}

        private static void HandleUnhandledException(object exceptionObject)
        {
            /*
             * See http://stackoverflow.com/questions/7921905/the-thread-was-being-aborted
             * http://msdn.microsoft.com/en-us/library/system.threading.threadabortexception(v=vs.110).aspx
             * 
             * Occurrs when Application.Exit(); is called during?? shutdown.
            */
            if (exceptionObject is ThreadAbortException)
            {
                // Thread aborts are swallowed so that aborts during an exit are neither logged nor
                // treated as fatal, which would start a second shutdown.
                return;
            }

			// Only the five listed types keep the application running; every other exception,
			// including any not derived from Exception, goes down the fatal path and exits.
			if(IsRecoverableActiveFormException(exceptionObject))
			{
				HandleRecoverableActiveFormException(exceptionObject);
			}
			else
			{
				HandleFatalApplicationException(exceptionObject);
			}
        }

		/// <summary>
		/// Verifies if exception type is a recoverable form exception - that will cause reactivation 
		/// of the form that triggered it
		/// </summary>
		private static bool IsRecoverableActiveFormException(object exceptionObject)
		{
			// A type test, so subclasses of these exceptions count as recoverable too.
			return exceptionObject is VistALinkNetworkErrorException ||
				exceptionObject is RowVersionException ||
				exceptionObject is SqlConnectionException ||
				exceptionObject is VistALinkClientRPCException ||
				exceptionObject is SqlTimeoutException;
		}

        /// <summary>
        /// Gets the form that is responsible for exception in its controls and should be
        /// shut-down to prevent corruption of data by making form objects
        /// </summary>
        private static Form SafelyGetActiveFormToBeClosedBecauseOfRecoverableException()
        {
            // Throw if all failed and still active form was not found and Main form is not running
            // If there are no forms opened - that should not happen anyway
            if (_appMainForm == null)
            {
                // This throw happens inside the unhandled-exception handler, so the recoverable
                // branch gives no protection when the main form has not been set yet.
                throw new BaseApplicationException(
                    SysErrMsg.Common.RecoverableExceptionOccuredWithoutMainForm().ResString);
            }

            // Lookup order: active MDI child, then the application's active form, then the last
            // dialog passed to RegisterDialog.
            Form activeForm = _appMainForm.ActiveMdiChild;

            // Active MDI child will return itself when no MDI forms found
            if (activeForm == _appMainForm || activeForm == null)
            {
                // Form.ActiveForm is null when the application does not have focus, which is why
                // the registered dialog is kept as a last fallback.
                activeForm = Form.ActiveForm;
            }

            // This may not actually apply - but we know that if there are no MDI forms main form
            // is the only one active. In that case we can be sure that the modal dialog that 
            // would be the source of failure would be the active one at current moment
            // HOWEVER this is NOT true if there is non-MDI form active that triggered operation
            // ACTUALLY issue with this is that dialogs would not be registered as active in case
            // of change in architecture
            if (activeForm == null)
            {
                // May still be null, or a dialog that has already closed; ForceActiveFormToClose
                // tolerates null.
                activeForm = _activeDialog;
            }

            return activeForm;
        }

		/// <summary>
		/// Completes all handling of recoverable exceptions - i.e. all exceptions that cause issues with 
		/// Form that run at the time, and should therefore be guaranteed to close the form.
		/// This is design to prevent data corruption for forms contents using resources that may be corrupted
		/// </summary>
        private static void HandleRecoverableActiveFormException(
			object exceptionObject)
		{
            // Logged before the form is looked up, so the error is recorded even if that lookup
            // throws.
            Logger.Error(exceptionObject);
            EventsLogger.Error(exceptionObject);

			// Allow exceptions to fall through and skip cleanup if not BaseApplicationException
			Form activeChildForm = SafelyGetActiveFormToBeClosedBecauseOfRecoverableException();

            // The message box is modal and is shown before the form is closed, so the faulty form
            // stays on screen until the user acknowledges it.
            if (exceptionObject is RowVersionException)
            {
                // Display error and close form
                GuiMessenger.ShowMessageBox(
                    SysErrMsg.Common.DataWasNotSavedBecauseOfRowversionViolation());

                ForceActiveFormToClose(activeChildForm);
            }
            else if (exceptionObject is VistALinkNetworkErrorException)
            {
                // Display error and close form
                GuiMessenger.ShowMessageBox(
                    SysErrMsg.Common.VistALinkNetworkFailure());

                ForceActiveFormToClose(activeChildForm);

                // Run only after the failed form is closed, so the interactive reconnect prompt
                // cannot land on a screen whose state is already suspect.
                VistaLinkConnectionContext.Instance().VistaLinkBroker.EnsureConnectionIsAvailableInteractive();
            }
            else if (exceptionObject is VistALinkClientRPCException)
            {
                // Display error and close form
                GuiMessenger.ShowMessageBox(
                    SysErrMsg.VistALink.Interupted());

                ForceActiveFormToClose(activeChildForm);
            }
            else if (exceptionObject is SqlConnectionException)
            {
                // Display error and close form
                GuiMessenger.ShowMessageBox(
                    SysErrMsg.Database.DbConnectivityFailureGeneral());

                // A lost SQL connection closes the form but does not set _dbUnavailableFlag; only
                // the fatal path sets it.
                ForceActiveFormToClose(activeChildForm);
            }
            else if (exceptionObject is SqlTimeoutException)
            {
                // Display error and close form
                GuiMessenger.ShowMessageBox(
                    SysErrMsg.Database.DbQueryTimeout());

                // Won't run shut down, just show an error message and return.  
            }
		}

		/// <summary>
		/// Forces form that is established to be defective because of exceptional conditions to close
		/// to prevent possibility of data corruption by further user actions
		/// </summary>
		private static void ForceActiveFormToClose(Form activeForm)
		{
			if(activeForm == null)
			{
				return;
			}

			// Close can be cancelled by the form's FormClosing handler, in which case the form
			// stays open.
			activeForm.Close();
		}

		/// <summary>
		/// Completes all handling of fatal exceptions from GUI or drived thread
		/// This introduces double win fataly BUG 2181
		/// </summary>
		private static void HandleFatalApplicationException(object exceptionObject)
		{
			try
			{
				// Timers are stopped first so a tick cannot touch the database or raise another
				// error while the fatal report is being shown.
				PerformMainFormTimersCleanup();
                // Must be set before reporting: ReportFatalApplicationException reads it to choose
                // between the connectivity message and the full exception dialog, and the shutdown
                // path reads it to skip lock cleanup.
                _dbUnavailableFlag = Utility.IsDbConnectivityError(exceptionObject);

				ReportFatalApplicationException(exceptionObject, true);
			}
			catch // This is to supress exceptions thrown inside Error handler to allow ShutDown 
			{
				try
				{
                    // Reached if logging or the dialog failed; the finally block below still exits
                    // whatever happens here.
                    UnhandledExceptionDialog.DisplayExceptionInExceptionHandlingMessage();

					// Display form as refresh in this case as it may not have GUI running 
					if(AppMainForm != null)
						AppMainForm.Refresh();
				}
				catch // This is such a failure that we can't even control
				{
					// Detach all exception handling - its gonna be crazy
					DetachUnhandledExceptionHandlers();
				}
			}
			finally
			{
				// Runs on every path, so any exception that is not recoverable always ends the
				// process.
				SafelyExitApplicationAfterFatalError();
			}
		}

		/// <summary>
		/// Gracefully exits application if fatal error occurred, and completes cleanup 
		/// without losing locks
		/// </summary>
		private static void SafelyExitApplicationAfterFatalError()
		{			
			try
			{
                // Set before ExitApplication, which stops the main form's exit confirmation from
                // holding up a forced exit.
                DontAskForAppExitConfirmation = true;

				// Note that we can't allow Locks to release when there is Fatal exception
                if (!_dbUnavailableFlag)
                {
                    // Lock release is attempted here outside ExitApplication, which is then told
                    // to bypass unlocking so it runs only once.
                    PerformLockingCleanup();
                }

				// Exit code 1 marks an abnormal shutdown. If a shutdown is already in progress,
				// this returns without exiting.
				ExitApplication(false, true);
			}
			catch(Exception fatalCleanupXcp)
			{
				// Any failure in cleanup or exit is logged, and the process is then forced
				// down.
				HandleExceptionInSafeShutdown(fatalCleanupXcp);
			}
		}

		/// <summary>
		/// Handles any exceptions exceptions generatd in critical cleanup section
		/// that slipped as a combined effect, and terminates application. 
		/// There is a chance that lock holders are lost, which would require
		/// intervention by support technician, whereas best user scenario
		/// allows intervention by a secondary user (if system is shared)
		/// </summary>
		private static void HandleExceptionInSafeShutdown(object exceptionObject)
		{
			try
			{
				// Handlers are detached first so that a failure while reporting cannot re-enter
				// the fatal handler.
				DetachUnhandledExceptionHandlers();
				// displayErrorToUser is false, so nothing modal can block shutdown at this point.
				ReportFatalApplicationException(exceptionObject, false);
			}
			catch {}
			finally
			{
				System.Environment.Exit(1);
			}
		}

		/// <summary>
		/// Reports exception in the application, if no exception object is provided - 
		/// does not produce error dialog - force-cuts exit with exit code 0
		/// </summary>
		/// <param name="exceptionObject">
		/// The object that is exception in output - derived from Exception class
		/// if it is not, will be treated as BaseApplicationException to ensure
		/// exception token is logged</param>
		/// <param name="displayErrorToUser">
		/// true - display error to user in exception handling dialog
		/// false - exception is logged, but may result in application shutdown
		/// and will not result in unhandled exception dialog
		/// </param>
		public static void ReportFatalApplicationException(object exceptionObject, bool displayErrorToUser)
		{
			// Non-Exception objects are wrapped in BaseApplicationException so every logged entry
			// is an Exception.
			Exception xcp = null;

			if(exceptionObject == null)
			{
				xcp = new BaseApplicationException(
					"Unknown error occurred - exception object is null.");
			}
			else
				xcp = exceptionObject as Exception;

			// If the exception object is not of type Exception, we need to wrap it inside
			// of the BaseApplicationException, to get it logged with the exception token
			if(xcp == null)
			{
				// exceptionObject is known to be non-null here; a null object was already replaced
				// above.
				xcp = new BaseApplicationException(
					string.Format(
					"Native Windows exception of type {0} occurred. Full exception object text: {1}.", 
					exceptionObject.GetType().Name, exceptionObject));
			}

			// Log exception
            Logger.Error(xcp);
            EventsLogger.Error(xcp);

			// If only logging is required skip unhandled exception handling procedure
			if(!displayErrorToUser)
			{
				// Logging-only mode; the caller is responsible for exiting.
				return;
			}

			// Handle DB Connectivity Issues
			if(_dbUnavailableFlag)
			{
				// The original object is passed, not the wrapped one, so the connectivity message
				// can be built from the real error.
				DisplayDbConnectivityFailureErrorMessage(exceptionObject);
				return;
			}

			// Display custom unhandled exception window with complete information
			new UnhandledExceptionDialog(xcp).ShowDialog();
		}

		/// <summary>
		/// Displays DB connectivity error message
		/// </summary>
		private static void DisplayDbConnectivityFailureErrorMessage(object exceptionObject)
		{
			GuiMessenger.ShowMessageBox(
				renrelio.vbecs.Common.Utility.FormErrorMessageBasedOnDbConnectivityErrorObject(
					exceptionObject));
		}
        #endregion Unhandledexceptionhandling
        
        #region Cleanup and Exit
		/// <summary>
		/// Finishes cleanups when application is shutting down
		/// </summary>
		/// <param name="isNormalShutdown">Indicates that shutdown completes without error</param>
		/// <param name="bypassUnlockCode">Indicates to not allow unlock code, in case of false Locks may need to be removed by support</param>
		protected static void ExitApplication(bool isNormalShutdown, bool bypassUnlockCode)
		{
			// Check-and-set under the lock makes the exit run once; a second caller just returns,
			// without waiting and without exiting the process itself.
			lock(_appThreadSafetyLock)
			{
				if(_appShutdownInProgress)
					return;

				_appShutdownInProgress = true;
				// This var prevents worker Threads from opening new resuorces
				_appShutdownInProgress = true;
			}

			// Cleanup has its own once-only guard, so if Dispose already ran it, this call does
			// nothing.
			PerformApplicationShutdownCleanup(bypassUnlockCode);

			// Return correct exit code
			System.Environment.Exit(isNormalShutdown ? 0 : 1);
		}

		#region Cleanups section - all methods performing cleanup
		/// <summary>
		/// Executes optimized cleanups by type to insure all necessary tasks are accomplished with 
		/// valid timing of cleanup events
		/// </summary>
		protected static void PerformApplicationShutdownCleanup(bool bypassUnlockCode)
		{
			// Guards against running twice: Dispose and ExitApplication both call this, and the
			// order of those calls is not fixed.
			lock(_appThreadSafetyLock)
			{
				if(_appShutdownCleanupStarted)
					return;

				_appShutdownCleanupStarted = true;
			}

			// Close VistALink connection - needs to happen early
			VistaLinkConnectionContext.Instance().VistaLinkBroker.Close();

			// Perform cleanups that affect locks in the locking manager
			// i.e. user logoff, lock release etc 
			if(!_dbUnavailableFlag && !bypassUnlockCode)
			{
				// Skipped when the DB is unreachable, because unlock calls would only time out and
				// the locks would stay behind.
				PerformLockingCleanup();
			}

			// Timers can access DB during its tick interval therefore it is critical to
			// stop them before termination is completed and after DB connection is closed
			PerformMainFormTimersCleanup();

			// Worker threads can possibly use DB but also can be executing 
			// calculations and other resource examinations independent from DB
			PerformMainFormThreadsCleanup();
		}

		/// <summary>
		/// Releases locks on application if it is last user session is remaining 
		/// per user. This assumes single user working at a time. Release locks is security 
		/// hole - but performance critical function and even switch may decrease security/privacy
		/// leak, but notifies about security/privacy hole existing in the application (single user
		/// allows release locks, while multiuser only releases locks)
        /// 
        /// Do not unlock all records as a user logs in.  When we moved to Windows authentication all locks for the user were being undone when a new session started up since they were logged in with the
        /// same credentials.  We can't tell the difference between having your main client up and viewing crossover records and having two sessions opened at the same time.  
		/// </summary>
		public static void PerformLockingCleanup()
		{
			// Cleanups should terminate all locks/resources being held 
			if(LogonUser.LogonUserName != null)
			{
				// The session count is read from the database, so this can throw when the DB is
				// failing; callers check _dbUnavailableFlag first.
				if(Utility.GetVbecsSessionCount(LogonUser.LogonUserName) == 1)
				{
					// The second argument is true only when this is the user's last session; with
					// several sessions, unlocking still runs but with false.
					LockManager.UnlockAllRecordsForUser(LogonUser.LogonUserName, true); 
				}
				else
				{
					// Bug 3307 - run the unlock here since another session for 
					// this user will not remove orphaned locks, and not unlocking the
					// records can result in issues where a user can't log back in after 
					// after an abend
					LockManager.UnlockAllRecordsForUser(LogonUser.LogonUserName, false); 
				}
			}
		}

		/// <summary>
		/// Performs all necessary cleanups of worker threads - assuming that MainForm is not disposed,
		/// otherwise throws exception
		/// </summary>
		private static void PerformMainFormThreadsCleanup()
		{
			// Null-checked, so cleanup before the main form is set, or after it is cleared, does
			// nothing.
			if(_appMainForm != null)
				_appMainForm.StopAllWorkerThreads();
		}

		/// <summary>
		/// Performs all necessary cleanups of timers in main form - assuming that MainForm is not 
		/// disposed, otherwise throws exception
		/// </summary>
		private static void PerformMainFormTimersCleanup()
		{
			if(_appMainForm != null)
				_appMainForm.StopAllTimers();
		}
		#endregion Cleanups section - all methods performing cleanup
        #endregion Cleanup and Exit

        protected void RegisterDialog(Form dlg)
        {
            // Only the last registered dialog is kept; it is never cleared here, so it can point
            // to a dialog that has already closed.
            _activeDialog = dlg;
        }
    }
}
