/*
 * Configures the Prism/Unity startup sequence for the admin shell. Prism runs ConfigureContainer
 * before CreateShell and InitializeShell, and InitializeModules after them. The container is
 * therefore set up with settings, locking managers, the dispatcher, the closing command and
 * service adapters before the shell and its view model are resolved. The startup lock is taken
 * during container configuration, before any window exists. IUserContext is registered only after
 * the base module initialization.
 */
using System;
using System.Configuration;
using System.Windows;
using renrelio.vbecs.AdminApp.ClientContext;
using renrelio.vbecs.AdminApp.Services;
using Unity;
using Unity.Lifetime;
using Prism.Events;
using Prism.Logging;
using Prism.Modularity;
using Prism.Unity;
using VBECS.ClientDomain;
using VBECS.Common2.ClientContext;
using VBECS.Common2.ServiceContract;
using VBECS.Contract.Interfaces;

namespace renrelio.vbecs.AdminApp
{
    public class VbecsShellBootstrapper : UnityBootstrapper
    {
        protected override ILoggerFacade CreateLogger()
        {
            return new Log4NetBasicLogger();
        }

        protected override IModuleCatalog CreateModuleCatalog()
        {
            // Modules are listed in the application configuration file; the shell view model later
            // loads them by name.
            return new ConfigurationModuleCatalog();
        }

        protected override void InitializeModules()
        {
            base.InitializeModules();

            Container.RegisterType<IOSIdentity, WindowsIdentity>();
            // The authentication adapter resolves through the open-generic IServiceAdapter mapping
            // made in ConfigureContainer.
            var userContext = new UserContext(Container.Resolve<IEventAggregator>(), Container.Resolve<IOSIdentity>(), Container.Resolve<IServiceAdapter<IVbecsAuthenticationService>>());
            Container.RegisterInstance<IUserContext>(userContext, new ContainerControlledLifetimeManager());
        }

        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();
            Container.RegisterType<IAppSettingsPresenter, AppSettingsPresenter>(new ContainerControlledLifetimeManager());

            var useAppLocking = ConfigurationManager.AppSettings.Get("UseAppLocking");
            // Locking is on unless the setting is exactly "false" (trimmed, case ignored), so a
            // missing setting keeps real locks.
            if (string.Equals("false", useAppLocking?.Trim(), StringComparison.InvariantCultureIgnoreCase))
            {
                // The named registration is the startup lock that App resolves and releases on
                // exit. The unnamed one is the single-user lock used elsewhere.
                Container.RegisterType<ILockingManager, LockingManagerNaive>("VbecsAdminAppStartupLock", new ContainerControlledLifetimeManager());
                Container.RegisterType<ILockingManager, LockingManagerNaive>(new ContainerControlledLifetimeManager());
            }
            else
            {
                Container.RegisterType<ILockingManager, LockingManagerAdminAppStartup>("VbecsAdminAppStartupLock", new ContainerControlledLifetimeManager());
                Container.RegisterType<ILockingManager, LockingManagerSingleUser>(new ContainerControlledLifetimeManager());
            }
            // lock on startup
            Container.Resolve<ILockingManager>("VbecsAdminAppStartupLock").CreateLock();

            // Registered as a singleton so injected consumers share the application's UI
            // dispatcher.
            Container.RegisterInstance(Application.Current.Dispatcher, new ContainerControlledLifetimeManager());
            Container.RegisterInstance(new WindowClosingCompositeCommand());

            // Any IServiceAdapter<T> resolves to ServiceAdapter<T>, with one instance per T.
            Container.RegisterType(typeof(IServiceAdapter<>), typeof(ServiceAdapter<>), new ContainerControlledLifetimeManager());
        }

        protected override DependencyObject CreateShell()
        {
            return Container.Resolve<VbecsShell>();
        }

        protected override void InitializeShell()
        {
            base.InitializeShell();
            // Setting MainWindow ties application shutdown to this window, through ShutdownMode in
            // App.
            Application.Current.MainWindow = (Window)Shell;
            Application.Current.MainWindow.Show();
        }
    }
}
