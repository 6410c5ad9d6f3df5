// Stand-in for Prism's UnityBootstrapper (Prism.Unity.Wpf.dll): starts a program over a Unity
// container.
using System;
using System.Collections.Generic;
using System.Windows;
using CommonServiceLocator;
using Prism.Events;
using Prism.Logging;
using Prism.Modularity;
using Unity;
using Unity.Lifetime;

namespace Prism.Unity
{
	/// <summary>
	/// Runs a program's start in Prism's order: logger, module catalog, container and its
	/// registrations, service locator, shell, then the modules loaded at start.
	/// </summary>
	public abstract class UnityBootstrapper
	{
		protected ILoggerFacade Logger { get; private set; }

		protected IModuleCatalog ModuleCatalog { get; private set; }

		public IUnityContainer Container { get; private set; }

		protected DependencyObject Shell { get; set; }

		public void Run()
		{
			Logger = CreateLogger();
			ModuleCatalog = CreateModuleCatalog();
			Container = new UnityContainer();
			ConfigureContainer();
			ConfigureServiceLocator();
			Shell = CreateShell();
			if (Shell != null)
				InitializeShell();
			InitializeModules();
			Logger.Log("Bootstrapper sequence completed.", Category.Debug, Priority.Low);
		}

		protected abstract ILoggerFacade CreateLogger();

		protected virtual IModuleCatalog CreateModuleCatalog()
		{
			return new ConfigurationModuleCatalog();
		}

		/// <summary>
		/// Registers the logger, the module catalog, one event aggregator, the module manager and
		/// the service locator.
		/// </summary>
		protected virtual void ConfigureContainer()
		{
			Container.RegisterInstance(Logger);
			Container.RegisterInstance(ModuleCatalog);
			Container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
			Container.RegisterType<IServiceLocator, UnityServiceLocatorAdapter>(new ContainerControlledLifetimeManager());
			Container.RegisterType<IModuleManager, ModuleManager>(new ContainerControlledLifetimeManager());
		}

		protected virtual void ConfigureServiceLocator()
		{
			IServiceLocator locator = Container.Resolve<IServiceLocator>();
			ServiceLocator.SetLocatorProvider(() => locator);
		}

		protected abstract DependencyObject CreateShell();

		protected virtual void InitializeShell()
		{
		}

		protected virtual void InitializeModules()
		{
			Container.Resolve<IModuleManager>().Run();
		}
	}

	/// <summary>
	/// The service locator over the container.
	/// </summary>
	public class UnityServiceLocatorAdapter : ServiceLocatorImplBase
	{
		private readonly IUnityContainer _container;

		public UnityServiceLocatorAdapter(IUnityContainer container)
		{
			_container = container;
		}

		protected override object DoGetInstance(Type serviceType, string key)
		{
			return _container.Resolve(serviceType, key);
		}

		protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
		{
			return _container.ResolveAll(serviceType);
		}
	}
}
