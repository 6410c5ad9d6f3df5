// Stand-in for NAnt's helpers (NAnt.Core.Util), its command-line options and its console entry
// point (NAnt.Core). Written from the project's callers.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace NAnt.Core.Util
{
	public static class ResourceUtils
	{
		/// <summary>
		/// The string of the calling assembly's "&lt;assembly name&gt;.Resources.Strings" resources;
		/// null where it has none of that name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetString(string name)
		{
			return GetString(name, CultureInfo.CurrentUICulture, Assembly.GetCallingAssembly());
		}

		public static string GetString(string name, CultureInfo culture, Assembly assembly)
		{
			string baseName = assembly.GetName().Name + ".Resources.Strings";
			if (assembly.GetManifestResourceInfo(baseName + ".resources") == null)
				return null;
			return new ResourceManager(baseName, assembly).GetString(name, culture);
		}
	}

	public static class StringUtils
	{
		/// <summary>
		/// Null for an empty string, the string otherwise.
		/// </summary>
		public static string ConvertEmptyToNull(string value)
		{
			return String.IsNullOrEmpty(value) ? null : value;
		}
	}

	/// <summary>
	/// Reads NAnt's command line into CommandLineOptions.
	/// </summary>
	public class CommandLineParser
	{
		private readonly Type _argumentSpecification;

		public CommandLineParser(Type argumentSpecification, bool supportsResponseFile)
		{
			_argumentSpecification = argumentSpecification;
		}

		/// <summary>
		/// Parses -buildfile:/-f:, -D:name=value, -logger:, -logfile:/-l:, -targetframework:/-t:
		/// (accepted and not used), -verbose/-v, -debug, -quiet/-q, and target names.
		/// </summary>
		public void Parse(string[] args, object destination)
		{
			CommandLineOptions options = destination as CommandLineOptions;
			if (options == null || !_argumentSpecification.IsInstanceOfType(destination))
				throw new ArgumentException("Only CommandLineOptions can be parsed.", "destination");

			foreach (string arg in args)
			{
				if (!arg.StartsWith("-", StringComparison.Ordinal))
				{
					options.Targets.Add(arg);
					continue;
				}

				int colon = arg.IndexOf(':');
				string name = (colon < 0 ? arg.Substring(1) : arg.Substring(1, colon - 1)).ToLowerInvariant();
				string value = colon < 0 ? null : arg.Substring(colon + 1);
				switch (name)
				{
					case "buildfile":
					case "f":
						options.BuildFile = Required(arg, value);
						break;
					case "d":
						int equals = Required(arg, value).IndexOf('=');
						if (equals <= 0)
							throw new ArgumentException("Property definition must be -D:name=value: " + arg);
						options.Properties[value.Substring(0, equals)] = value.Substring(equals + 1);
						break;
					case "logger":
						options.LoggerType = Required(arg, value);
						break;
					case "logfile":
					case "l":
						options.LogFile = new FileInfo(Required(arg, value));
						break;
					case "targetframework":
					case "t":
						options.TargetFramework = Required(arg, value);
						break;
					case "verbose":
					case "v":
						options.Verbose = true;
						break;
					case "debug":
						options.Debug = true;
						break;
					case "quiet":
					case "q":
						options.Quiet = true;
						break;
					default:
						throw new ArgumentException("Unknown option: " + arg);
				}
			}
		}

		private static string Required(string arg, string value)
		{
			if (String.IsNullOrEmpty(value))
				throw new ArgumentException("Option needs a value: " + arg);
			return value;
		}
	}
}

namespace NAnt.Core
{
	public class CommandLineOptions
	{
		private readonly NameValueCollection _properties = new NameValueCollection();
		private readonly List<string> _targets = new List<string>();

		public string BuildFile { get; set; }

		public NameValueCollection Properties
		{
			get { return _properties; }
		}

		public List<string> Targets
		{
			get { return _targets; }
		}

		public string LoggerType { get; set; }

		public FileInfo LogFile { get; set; }

		/// <summary>
		/// The framework asked for; this host runs on the one it is started with.
		/// </summary>
		public string TargetFramework { get; set; }

		public bool Verbose { get; set; }

		public bool Debug { get; set; }

		public bool Quiet { get; set; }
	}

	/// <summary>
	/// Runs a build from a command line.
	/// </summary>
	public static class ConsoleDriver
	{
		/// <summary>
		/// Parses the arguments, loads the build file (default.build where none is named), attaches
		/// the logger and runs the targets.
		/// </summary>
		/// <returns>0 when the build succeeded, 1 otherwise.</returns>
		public static int Main(string[] args)
		{
			CommandLineOptions options = new CommandLineOptions();
			IBuildLogger logger = null;
			try
			{
				new NAnt.Core.Util.CommandLineParser(typeof(CommandLineOptions), true).Parse(args, options);

				Project project = new Project(options.BuildFile ?? "default.build");
				foreach (string name in options.Properties.AllKeys)
					project.Properties[name] = options.Properties[name];

				logger = CreateLogger(options.LoggerType);
				logger.Threshold = options.Debug ? Level.Debug : options.Verbose ? Level.Verbose : options.Quiet ? Level.Warning : Level.Info;
				if (options.LogFile != null)
					logger.OutputWriter = new StreamWriter(options.LogFile.FullName, false);
				project.BuildListeners.Add(logger);

				return project.Run(options.Targets) ? 0 : 1;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("BUILD FAILED" + Environment.NewLine + e.Message);
				return 1;
			}
			finally
			{
				if (logger != null && options.LogFile != null)
					logger.OutputWriter.Close();
			}
		}

		private static IBuildLogger CreateLogger(string typeName)
		{
			if (typeName == null)
				return new DefaultLogger();

			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(typeName);
				if (type != null)
					return (IBuildLogger)Activator.CreateInstance(type);
			}
			throw new ArgumentException("Unknown logger type: " + typeName);
		}
	}
}
