/*
 * Sets up the admin application's startup and routes every failure to one central handler. The
 * three global exception hooks are attached before any startup work, so a failure while building
 * the Spring context or running the bootstrapper is still reported. Startup loads the Spring
 * application context and runs the Prism/Unity bootstrapper, then takes the event aggregator,
 * logger and startup lock from the service locator. handle_exception uses those fields when they
 * are set: it logs the exception, then either shows a blocking error dialog and exits the process,
 * or publishes an error toast. OnExit releases the startup lock.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using CommonServiceLocator;
using Unity;
using Prism.Events;
using Prism.Logging;
using renrelio.vbecs.AdminApp.Exceptions;
using renrelio.vbecs.Control.DialogService;
using VBECS.ClientDomain;
using VBECS.Contract.Interfaces;
using VBECS.Contract.Models.ToastMessage;
using renrelio.vbecs.Common.DependencyInjection;
using IEventAggregator = Prism.Events.IEventAggregator;
using VBECS.Contract.Events;

namespace renrelio.vbecs.AdminApp
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// Null until startup succeeds; handle_exception treats a null aggregator as a reason to
        /// terminate.
        /// </summary>
        private IEventAggregator _eventAggregator;
        private ILoggerFacade _loggerFacade;
        private ILockingManager _startupLock;

        protected override void OnStartup(StartupEventArgs e)
        {
            AppDomain.CurrentDomain.UnhandledException += app_domain_unhandled_exception;
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

            try
            {
                base.OnStartup(e);

                // The file name comes from appSettings and is resolved against the folder holding
                // the bootstrapper assembly. A missing setting makes Path.Combine throw, which the
                // catch below turns into a fatal error.
                var springConfigFileCommon = "file://" + Path.Combine(Path.GetDirectoryName(typeof(VbecsShellBootstrapper).Assembly.Location) ?? ".", ConfigurationManager.AppSettings.Get("SpringConfigFileCommon"));
                var springConfigFile = "file://" + Path.Combine(Path.GetDirectoryName(typeof(VbecsShellBootstrapper).Assembly.Location) ?? ".", ConfigurationManager.AppSettings.Get("SpringConfigFile"));
                // Both the shared and the app-specific Spring definitions go into one context,
                // which is published through DiContext.
                DiContext.AppContext = new Spring.Context.Support.XmlApplicationContext(springConfigFileCommon, springConfigFile);

                var bootstrapper = new VbecsShellBootstrapper();
                bootstrapper.Run();

                // ServiceLocator.Current is only usable after bootstrapper.Run, so these lookups
                // must stay after it.
                _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
                _loggerFacade = ServiceLocator.Current.GetInstance<ILoggerFacade>();
                // The named registration is a container-controlled singleton, so this is the same
                // instance that locked during ConfigureContainer.
                _startupLock = ServiceLocator.Current.GetInstance<ILockingManager>("VbecsAdminAppStartupLock");
            }
            catch (Exception ex)
            {
                // Any startup failure is fatal; handle_exception then calls Environment.Exit(1).
                handle_exception(ex, true);
            }

            // Shutdown is tied to the window that InitializeShell sets as MainWindow.
            ShutdownMode = ShutdownMode.OnMainWindowClose;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            _startupLock?.ReleaseLock();
            base.OnExit(e);
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // Each inner exception of the aggregate is reported on its own, none of them as
            // terminating.
            e.Exception.InnerExceptions.ForEach(x => handle_exception(x, false));
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            handle_exception(e.Exception, false);
            // Marking it handled keeps the dispatcher running after a non-fatal error has been
            // toasted.
            e.Handled = true;
        }

        private void app_domain_unhandled_exception(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is not always an Exception; the cast then gives null and
            // handle_exception does nothing.
            handle_exception(e.ExceptionObject as Exception, e.IsTerminating);
        }

        private void handle_exception(Exception exception, bool terminateApp)
        {
            if (exception != null)
            {
                // Unity wraps failures thrown during resolution, so unwrapping one level shows the
                // underlying message to the user.
                if (exception is ResolutionFailedException && exception.InnerException != null)
                {
                    exception = exception.InnerException;
                }

                if (_loggerFacade != null)
                {
                    const string delimiter = "\n------------------------------------------------------------------------------------------------";
                    _loggerFacade.Log("Exception Details: " + exception + delimiter, Category.Exception, Priority.High);
                }

                // Before startup has obtained the aggregator there is no toast channel, so every
                // error is handled as fatal.
                if (_eventAggregator == null || terminateApp || exception is UnrecoverableException)
                {
                    try
                    {
                        // Invoke marshals the dialog onto the UI thread, because this handler can
                        // run on other threads. If the dialog service fails, the plain MessageBox
                        // below is used instead.
                        Current.Dispatcher.Invoke(() => DialogService.Instance.ShowErrorMessageBox(exception.Message, "Error"));
                    }
                    catch
                    {
                        MessageBox.Show(exception.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    }
                    Environment.Exit(1);
                }
                else
                {
                    var message = new ErrorToastMessage(Guid.NewGuid(), "Error", exception.Message, exception: exception);
                    _eventAggregator.GetEvent<AddToastMessageEvent>().Publish(new AddToastMessageEventPayload(message));
                }
            }
        }
    }
}
