// Stand-in for Prism's modularity (Prism.Wpf.dll): a catalog of modules read from the program's
// config file and a manager that loads them.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using CommonServiceLocator;
using Prism.Logging;

namespace Prism.Modularity
{
	/// <summary>
	/// A part of the program loaded at start or on request; its type is created through the
	/// service locator and initialized once.
	/// </summary>
	public interface IModule
	{
		void Initialize();
	}

	public class ModuleInfo
	{
		public string ModuleName { get; set; }

		/// <summary>The type's assembly-qualified name.</summary>
		public string ModuleType { get; set; }

		/// <summary>The file (beside the program) that holds the type, where it is not loaded yet.</summary>
		public string AssemblyFile { get; set; }

		public bool StartupLoaded { get; set; }

		public bool IsInitialized { get; set; }
	}

	public interface IModuleCatalog
	{
		IEnumerable<ModuleInfo> Modules { get; }
	}

	/// <summary>
	/// The modules the &lt;modules&gt; section of the program's config file lists.
	/// </summary>
	public class ConfigurationModuleCatalog : IModuleCatalog
	{
		private List<ModuleInfo> _modules;

		public IEnumerable<ModuleInfo> Modules
		{
			get
			{
				if (_modules == null)
				{
					_modules = new List<ModuleInfo>();
					ModulesConfigurationSection section = (ModulesConfigurationSection)ConfigurationManager.GetSection("modules");
					if (section != null)
					{
						foreach (ModuleConfigurationElement module in section.Modules)
						{
							_modules.Add(new ModuleInfo { ModuleName = module.ModuleName, ModuleType = module.ModuleType, AssemblyFile = module.AssemblyFile, StartupLoaded = module.StartupLoaded });
						}
					}
				}
				return _modules;
			}
		}
	}

	public class ModulesConfigurationSection : ConfigurationSection
	{
		[ConfigurationProperty("", IsDefaultCollection = true)]
		public ModuleConfigurationElementCollection Modules
		{
			get { return (ModuleConfigurationElementCollection)base[""]; }
		}
	}

	[ConfigurationCollection(typeof(ModuleConfigurationElement), AddItemName = "module", CollectionType = ConfigurationElementCollectionType.BasicMap)]
	public class ModuleConfigurationElementCollection : ConfigurationElementCollection
	{
		public override ConfigurationElementCollectionType CollectionType
		{
			get { return ConfigurationElementCollectionType.BasicMap; }
		}

		protected override string ElementName
		{
			get { return "module"; }
		}

		protected override ConfigurationElement CreateNewElement()
		{
			return new ModuleConfigurationElement();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((ModuleConfigurationElement)element).ModuleName;
		}
	}

	public class ModuleConfigurationElement : ConfigurationElement
	{
		[ConfigurationProperty("moduleName", IsRequired = true, IsKey = true)]
		public string ModuleName
		{
			get { return (string)base["moduleName"]; }
		}

		[ConfigurationProperty("moduleType", IsRequired = true)]
		public string ModuleType
		{
			get { return (string)base["moduleType"]; }
		}

		[ConfigurationProperty("assemblyFile", IsRequired = false)]
		public string AssemblyFile
		{
			get { return (string)base["assemblyFile"]; }
		}

		[ConfigurationProperty("startupLoaded", IsRequired = false, DefaultValue = true)]
		public bool StartupLoaded
		{
			get { return (bool)base["startupLoaded"]; }
		}
	}

	public interface IModuleManager
	{
		/// <summary>Loads the modules marked to load at start.</summary>
		void Run();

		void LoadModule(string moduleName);
	}

	public class ModuleManager : IModuleManager
	{
		private readonly IModuleCatalog _moduleCatalog;
		private readonly IServiceLocator _serviceLocator;
		private readonly ILoggerFacade _logger;

		public ModuleManager(IModuleCatalog moduleCatalog, IServiceLocator serviceLocator, ILoggerFacade logger)
		{
			_moduleCatalog = moduleCatalog;
			_serviceLocator = serviceLocator;
			_logger = logger;
		}

		public void Run()
		{
			foreach (ModuleInfo module in _moduleCatalog.Modules)
			{
				if (module.StartupLoaded)
					Initialize(module);
			}
		}

		/// <summary>
		/// Loads the module of the name, once; a name the catalog lacks is refused.
		/// </summary>
		public void LoadModule(string moduleName)
		{
			foreach (ModuleInfo module in _moduleCatalog.Modules)
			{
				if (module.ModuleName == moduleName)
				{
					Initialize(module);
					return;
				}
			}
			throw new ModuleNotFoundException(String.Format("Module {0} was not found in the catalog.", moduleName));
		}

		private void Initialize(ModuleInfo module)
		{
			if (module.IsInitialized)
				return;
			Type moduleType = String.IsNullOrEmpty(module.AssemblyFile)
				? Type.GetType(module.ModuleType, true)
				: Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module.AssemblyFile)).GetType(module.ModuleType.Split(',')[0].Trim(), true);
			((IModule)_serviceLocator.GetInstance(moduleType)).Initialize();
			module.IsInitialized = true;
			_logger.Log(String.Format("Module {0} initialized.", module.ModuleName), Category.Debug, Priority.Low);
		}
	}

	public class ModuleNotFoundException : Exception
	{
		public ModuleNotFoundException(string message) : base(message)
		{
		}
	}
}
