using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.ServiceProcess;
using System.Xml;
using renrelio.vbecs.WinService.VbecsServiceMonitor;

namespace VbecsServiceMonitor
{
	/// <summary>
	/// The VBECS service monitor (Windows service). On start it reads the service configs in the
	/// ProductionDirectory and TestDirectory WinServices folders (one folder per service, one
	/// .config in each) and keeps one TimedServiceController for each service whose
	/// monitorService is true; on stop it releases them.
	/// </summary>
	public class ServiceMonitor : ServiceBase
	{
		private readonly List<TimedServiceController> _controllers = new List<TimedServiceController>();

		public ServiceMonitor()
		{
			ServiceName = ConfigurationManager.AppSettings["serviceName"];
		}

		private static void Main()
		{
			Run(new ServiceBase[] { new ServiceMonitor() });
		}

		protected override void OnStart(string[] args)
		{
			foreach (string key in new string[] { "ProductionDirectory", "TestDirectory" })
			{
				foreach (ControllerConfig controllerConfig in ReadControllerConfigs(ConfigurationManager.AppSettings[key]))
				{
					_controllers.Add(new TimedServiceController(controllerConfig));
				}
			}
		}

		protected override void OnStop()
		{
			_controllers.Clear();
		}

		/// <summary>
		/// The monitored services of a WinServices folder (relative to the program's folder where
		/// not absolute; none where unset or missing). The appSettings keys of each service's
		/// config are matched without regard to case; a config with a VistALink section is a
		/// VistALink listener's, any other an HL7 listener's.
		/// </summary>
		private static List<ControllerConfig> ReadControllerConfigs(string winServicesDirectory)
		{
			List<ControllerConfig> controllerConfigs = new List<ControllerConfig>();
			DirectoryInfo directory = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, winServicesDirectory ?? string.Empty));
			if (String.IsNullOrEmpty(winServicesDirectory) || !directory.Exists)
			{
				return controllerConfigs;
			}

			foreach (DirectoryInfo serviceDirectory in directory.GetDirectories())
			{
				FileInfo[] configFiles = serviceDirectory.GetFiles("*.config");
				if (configFiles.Length != 1)
				{
					continue;
				}

				XmlDocument serviceConfig = new XmlDocument();
				serviceConfig.Load(configFiles[0].FullName);
				Dictionary<string, string> settings = new Dictionary<string, string>();
				foreach (XmlElement setting in serviceConfig.SelectNodes("/configuration/appSettings/add"))
				{
					settings[setting.GetAttribute("key").ToLowerInvariant()] = setting.GetAttribute("value");
				}

				string monitorService;
				if (!settings.TryGetValue(ControllerConfig.MonitorService, out monitorService) || !Convert.ToBoolean(monitorService))
				{
					continue;
				}

				ControllerConfig controllerConfig = new ControllerConfig();
				controllerConfig.AllowPing = Convert.ToBoolean(settings[ControllerConfig.AllowPingKey]);
				controllerConfig.ListenerIpAddress = settings[ControllerConfig.ListenerIpAddressKey];
				controllerConfig.ListenerPortNumber = Convert.ToInt32(settings[ControllerConfig.ListenerPortNumberKey]);
				controllerConfig.MonitorInterval = Convert.ToInt32(settings[ControllerConfig.MonitorIntervalKey]);
				controllerConfig.MonitorMaxRetries = Convert.ToInt32(settings[ControllerConfig.MonitorMaxRetriesKey]);
				controllerConfig.PrimaryDbConnectionString = settings[ControllerConfig.PrimaryDbConnectionStringKey];
				controllerConfig.ServiceName = settings[ControllerConfig.ServiceNameKey];
				controllerConfig.ListenerType = serviceConfig.SelectSingleNode("/configuration/VistALink") != null
					? ControllerConfig.ServiceListenerType.VistA
					: ControllerConfig.ServiceListenerType.HL7;
				controllerConfigs.Add(controllerConfig);
			}
			return controllerConfigs;
		}
	}
}
