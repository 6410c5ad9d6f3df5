// Stand-in for NAnt's core (NAnt.Core): the build project with its targets, tasks and properties.
// It loads a build file (properties, targets with depends, tasks found by [TaskName] in the
// loaded task assemblies with their [TaskAttribute]s set), runs its targets and tells build
// listeners when a build, target and task start and finish. Written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using NAnt.Core.Attributes;

namespace NAnt.Core
{
	public enum Level
	{
		Debug = 1000,
		Verbose = 2000,
		Info = 3000,
		Warning = 4000,
		Error = 5000,
		None = 9999
	}

	/// <summary>
	/// Where in a build file an element stands.
	/// </summary>
	public class Location
	{
		public static readonly Location UnknownLocation = new Location(null);

		public Location(string fileName)
		{
			FileName = fileName;
		}

		public string FileName { get; private set; }

		public override string ToString()
		{
			return FileName == null ? String.Empty : FileName + ": ";
		}
	}

	/// <summary>
	/// A failure that stops the build.
	/// </summary>
	[Serializable]
	public class BuildException : ApplicationException
	{
		public BuildException() { }

		public BuildException(string message) : base(message) { }

		public BuildException(string message, Exception innerException) : base(message, innerException) { }

		public BuildException(string message, Location location) : base(message)
		{
			Location = location;
		}

		public BuildException(string message, Location location, Exception innerException) : base(message, innerException)
		{
			Location = location;
		}

		public Location Location { get; private set; }

		public override string Message
		{
			get { return Location == null ? base.Message : Location + base.Message; }
		}
	}

	/// <summary>
	/// A part of a build file bound to its project.
	/// </summary>
	public abstract class Element
	{
		private Location _location = Location.UnknownLocation;

		public Project Project { get; set; }

		public Location Location
		{
			get { return _location; }
			set { _location = value; }
		}

		public XmlNode XmlNode { get; set; }

		public PropertyDictionary Properties
		{
			get { return Project.Properties; }
		}

		/// <summary>
		/// The element's name in the build file: the node's, or the class's [TaskName].
		/// </summary>
		public virtual string Name
		{
			get
			{
				if (XmlNode != null)
					return XmlNode.Name;
				TaskNameAttribute taskName = (TaskNameAttribute)Attribute.GetCustomAttribute(GetType(), typeof(TaskNameAttribute));
				return taskName == null ? GetType().Name : taskName.Name;
			}
		}

		/// <summary>
		/// Reads what the element's attributes do not give (its child elements).
		/// </summary>
		protected internal virtual void InitializeElement(XmlNode elementNode)
		{
		}
	}

	/// <summary>
	/// A unit of work in a target.
	/// </summary>
	public abstract class Task : Element
	{
		private bool _failOnError = true;

		[TaskAttribute("failonerror")]
		public bool FailOnError
		{
			get { return _failOnError; }
			set { _failOnError = value; }
		}

		[TaskAttribute("verbose")]
		public virtual bool Verbose { get; set; }

		/// <summary>
		/// Runs the task, telling the listeners; a failure stops the build unless failonerror is false.
		/// </summary>
		public void Execute()
		{
			Project.OnTaskStarted(this);
			Exception error = null;
			try
			{
				ExecuteTask();
			}
			catch (Exception e)
			{
				if (FailOnError)
				{
					error = e;
					if (e is BuildException)
						throw;
					throw new BuildException(e.Message, Location, e);
				}
				Log(Level.Error, e.Message);
			}
			finally
			{
				Project.OnTaskFinished(this, error);
			}
		}

		protected abstract void ExecuteTask();

		public void Log(Level messageLevel, string message, params object[] args)
		{
			Project.Log(this, messageLevel, message, args);
		}
	}

	/// <summary>
	/// Base of the classes whose [Function] methods build-file expressions call.
	/// </summary>
	public abstract class FunctionSetBase
	{
		protected FunctionSetBase(Project project, PropertyDictionary properties)
		{
			Project = project;
			Properties = properties;
		}

		public Project Project { get; private set; }

		public PropertyDictionary Properties { get; private set; }
	}

	/// <summary>
	/// A named target: its dependencies and its tasks.
	/// </summary>
	public class Target
	{
		internal Target(XmlElement element)
		{
			Element = element;
			Name = element.GetAttribute("name");
			Dependencies = new List<string>();
			foreach (string dependency in element.GetAttribute("depends").Split(','))
				if (dependency.Trim().Length > 0)
					Dependencies.Add(dependency.Trim());
		}

		public string Name { get; private set; }

		public List<string> Dependencies { get; private set; }

		internal XmlElement Element { get; private set; }
	}

	/// <summary>
	/// Task classes by [TaskName] and function sets by prefix, from NAnt.Core and the task
	/// assemblies loaded since.
	/// </summary>
	public static class TypeRegistry
	{
		private static readonly Dictionary<string, Type> _tasks = new Dictionary<string, Type>();
		private static readonly Dictionary<string, Type> _functionSets = new Dictionary<string, Type>();

		static TypeRegistry()
		{
			ScanAssembly(typeof(TypeRegistry).Assembly);
		}

		/// <summary>
		/// Registers the tasks and function sets of an assembly.
		/// </summary>
		public static void ScanAssembly(Assembly assembly)
		{
			Type[] types;
			try
			{
				types = assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				types = e.Types;
			}

			lock (_tasks)
			{
				foreach (Type type in types)
				{
					if (type == null || type.IsAbstract)
						continue;
					TaskNameAttribute taskName = (TaskNameAttribute)Attribute.GetCustomAttribute(type, typeof(TaskNameAttribute));
					if (taskName != null && typeof(Task).IsAssignableFrom(type))
						_tasks[taskName.Name] = type;
					FunctionSetAttribute functionSet = (FunctionSetAttribute)Attribute.GetCustomAttribute(type, typeof(FunctionSetAttribute));
					if (functionSet != null)
						_functionSets[functionSet.Prefix] = type;
				}
			}
		}

		internal static Type GetTaskType(string name)
		{
			lock (_tasks)
			{
				Type type;
				return _tasks.TryGetValue(name, out type) ? type : null;
			}
		}

		internal static Type GetFunctionSetType(string prefix)
		{
			lock (_tasks)
			{
				Type type;
				return _functionSets.TryGetValue(prefix, out type) ? type : null;
			}
		}
	}

	/// <summary>
	/// A loaded build file: its properties, top-level tasks and targets, and the listeners told
	/// of its progress.
	/// </summary>
	public class Project
	{
		private readonly PropertyDictionary _properties;
		private readonly Dictionary<string, Target> _targets = new Dictionary<string, Target>();
		private readonly List<XmlElement> _topLevelTasks = new List<XmlElement>();
		private readonly List<IBuildListener> _buildListeners = new List<IBuildListener>();
		private readonly HashSet<string> _executedTargets = new HashSet<string>();
		private readonly Location _location;

		/// <summary>
		/// Loads a build file.
		/// </summary>
		public Project(string buildFile)
		{
			_properties = new PropertyDictionary(this);
			BuildFile = Path.GetFullPath(buildFile);
			_location = new Location(BuildFile);

			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(BuildFile);
			}
			catch (Exception e)
			{
				throw new BuildException("Unable to load build file: " + e.Message, _location, e);
			}
			if (doc.DocumentElement == null || doc.DocumentElement.Name != "project")
				throw new BuildException("The build file has no <project> element.", _location);

			XmlElement project = doc.DocumentElement;
			ProjectName = project.GetAttribute("name");
			DefaultTargetName = project.GetAttribute("default");
			string baseDir = project.GetAttribute("basedir");
			BaseDirectory = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(BuildFile), baseDir.Length == 0 ? "." : baseDir));
			_properties["nant.project.name"] = ProjectName;
			_properties["nant.project.basedir"] = BaseDirectory;
			_properties["nant.project.buildfile"] = BuildFile;

			foreach (XmlNode node in project.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (element == null || element.Name == "description")
					continue;
				if (element.Name == "target")
				{
					Target target = new Target(element);
					if (_targets.ContainsKey(target.Name))
						throw new BuildException(String.Format("Duplicate target '{0}'.", target.Name), _location);
					_targets.Add(target.Name, target);
				}
				else
					_topLevelTasks.Add(element);
			}
		}

		public string ProjectName { get; private set; }

		public string DefaultTargetName { get; private set; }

		public string BaseDirectory { get; private set; }

		public string BuildFile { get; private set; }

		public PropertyDictionary Properties
		{
			get { return _properties; }
		}

		public IList<IBuildListener> BuildListeners
		{
			get { return _buildListeners; }
		}

		/// <summary>
		/// Runs the top-level tasks, then the targets (the default one when none is named), telling
		/// the listeners when the build starts and finishes.
		/// </summary>
		/// <returns>Whether the build succeeded.</returns>
		public bool Run(ICollection<string> targetNames)
		{
			BuildEventArgs startArgs = new BuildEventArgs(this);
			foreach (IBuildListener listener in _buildListeners.ToArray())
				listener.BuildStarted(this, startArgs);

			Exception error = null;
			try
			{
				RunNested(targetNames);
			}
			catch (Exception e)
			{
				error = e;
			}

			BuildEventArgs finishArgs = new BuildEventArgs(this);
			finishArgs.Exception = error;
			foreach (IBuildListener listener in _buildListeners.ToArray())
				listener.BuildFinished(this, finishArgs);

			return error == null;
		}

		/// <summary>
		/// Runs the project as part of another build: no build events, a failure is thrown.
		/// </summary>
		public void RunNested(ICollection<string> targetNames)
		{
			foreach (XmlElement element in _topLevelTasks)
				CreateTask(element).Execute();

			if (targetNames == null || targetNames.Count == 0)
			{
				if (DefaultTargetName.Length == 0)
					throw new BuildException("No target was given and the project has no default target.", _location);
				targetNames = new string[] { DefaultTargetName };
			}
			foreach (string targetName in targetNames)
				Execute(targetName);
		}

		/// <summary>
		/// Runs a target after the targets it depends on; each target runs once per build.
		/// </summary>
		public void Execute(string targetName)
		{
			Execute(targetName, new HashSet<string>());
		}

		private void Execute(string targetName, HashSet<string> inProgress)
		{
			Target target;
			if (!_targets.TryGetValue(targetName, out target))
				throw new BuildException(String.Format("Target '{0}' does not exist in this project.", targetName), _location);
			if (_executedTargets.Contains(targetName))
				return;
			if (!inProgress.Add(targetName))
				throw new BuildException(String.Format("Circular dependency: target '{0}' depends on itself.", targetName), _location);

			foreach (string dependency in target.Dependencies)
				Execute(dependency, inProgress);

			BuildEventArgs args = new BuildEventArgs(this);
			args.Target = target;
			foreach (IBuildListener listener in _buildListeners.ToArray())
				listener.TargetStarted(this, args);
			try
			{
				foreach (XmlNode node in target.Element.ChildNodes)
					if (node is XmlElement)
						CreateTask((XmlElement)node).Execute();
			}
			catch (Exception e)
			{
				args.Exception = e;
				throw;
			}
			finally
			{
				_executedTargets.Add(targetName);
				foreach (IBuildListener listener in _buildListeners.ToArray())
					listener.TargetFinished(this, args);
			}
		}

		/// <summary>
		/// Creates the task of an element and sets its attributes.
		/// </summary>
		public Task CreateTask(XmlElement element)
		{
			Type taskType = TypeRegistry.GetTaskType(element.Name);
			if (taskType == null)
				throw new BuildException(String.Format("Invalid element <{0}>. Unknown task.", element.Name), _location);

			Task task = (Task)Activator.CreateInstance(taskType);
			task.Project = this;
			task.Location = _location;
			task.XmlNode = element;

			foreach (PropertyInfo property in taskType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				TaskAttributeAttribute taskAttribute = (TaskAttributeAttribute)Attribute.GetCustomAttribute(property, typeof(TaskAttributeAttribute));
				if (taskAttribute == null)
					continue;
				if (!element.HasAttribute(taskAttribute.Name))
				{
					if (taskAttribute.Required)
						throw new BuildException(String.Format("'{0}' is a required attribute of <{1}>.", taskAttribute.Name, element.Name), _location);
					continue;
				}

				string value = _properties.ExpandProperties(element.GetAttribute(taskAttribute.Name), _location);
				StringValidatorAttribute validator = (StringValidatorAttribute)Attribute.GetCustomAttribute(property, typeof(StringValidatorAttribute));
				if (validator != null && !validator.AllowEmpty && value.Length == 0)
					throw new BuildException(String.Format("'{0}' of <{1}> cannot be empty.", taskAttribute.Name, element.Name), _location);

				try
				{
					property.SetValue(task, ConvertValue(value, property.PropertyType), null);
				}
				catch (Exception e)
				{
					throw new BuildException(String.Format("'{0}' is not a valid value for '{1}' of <{2}>.", value, taskAttribute.Name, element.Name), _location, e);
				}
			}

			task.InitializeElement(element);
			return task;
		}

		private object ConvertValue(string value, Type type)
		{
			if (type == typeof(string))
				return value;
			if (type == typeof(bool))
				return Boolean.Parse(value);
			if (type == typeof(FileInfo))
				return new FileInfo(Path.Combine(BaseDirectory, value));
			if (type == typeof(DirectoryInfo))
				return new DirectoryInfo(Path.Combine(BaseDirectory, value));
			if (type.IsEnum)
				return Enum.Parse(type, value, true);
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		public void Log(Level messageLevel, string message, params object[] args)
		{
			Log(null, messageLevel, message, args);
		}

		internal void Log(Task task, Level messageLevel, string message, params object[] args)
		{
			BuildEventArgs e = new BuildEventArgs(this);
			e.Task = task;
			e.MessageLevel = messageLevel;
			e.Message = args == null || args.Length == 0 ? message : String.Format(CultureInfo.InvariantCulture, message, args);
			foreach (IBuildListener listener in _buildListeners.ToArray())
				listener.MessageLogged(this, e);
		}

		internal void OnTaskStarted(Task task)
		{
			BuildEventArgs e = new BuildEventArgs(this);
			e.Task = task;
			foreach (IBuildListener listener in _buildListeners.ToArray())
				listener.TaskStarted(this, e);
		}

		internal void OnTaskFinished(Task task, Exception error)
		{
			BuildEventArgs e = new BuildEventArgs(this);
			e.Task = task;
			e.Exception = error;
			foreach (IBuildListener listener in _buildListeners.ToArray())
				listener.TaskFinished(this, e);
		}
	}
}
