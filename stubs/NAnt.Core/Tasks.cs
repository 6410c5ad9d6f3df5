// Stand-in for NAnt's own tasks (NAnt.Core.Tasks): <property>, <nant>, <loadtasks> and <echo>,
// with the <properties> overrides of <nant> (NAnt.Core.Types). Written from the project's callers.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using NAnt.Core.Attributes;
using NAnt.Core.Types;

namespace NAnt.Core.Tasks
{
	/// <summary>
	/// Sets a property.
	/// </summary>
	[TaskName("property")]
	public class PropertyTask : Task
	{
		private bool _overwrite = true;

		[TaskAttribute("name", Required = true)]
		public string PropertyName { get; set; }

		[TaskAttribute("value", Required = true)]
		public string Value { get; set; }

		/// <summary>
		/// Whether a property already set gets the new value.
		/// </summary>
		[TaskAttribute("overwrite")]
		public bool Overwrite
		{
			get { return _overwrite; }
			set { _overwrite = value; }
		}

		protected override void ExecuteTask()
		{
			if (Overwrite || !Properties.Contains(PropertyName))
				Properties[PropertyName] = Value;
		}
	}

	/// <summary>
	/// Runs a target of another build file within this build, with this build's properties (unless
	/// inheritall is false) and the overrides of its &lt;properties&gt; element.
	/// </summary>
	[TaskName("nant")]
	public class NAntTask : Task
	{
		private readonly PropertySet _overrides = new PropertySet();
		private bool _inheritAll = true;

		[TaskAttribute("buildfile", Required = true)]
		public string BuildFileName { get; set; }

		[TaskAttribute("target")]
		public string DefaultTarget { get; set; }

		[TaskAttribute("inheritall")]
		public bool InheritAll
		{
			get { return _inheritAll; }
			set { _inheritAll = value; }
		}

		/// <summary>
		/// The &lt;property&gt; tasks whose values override the nested build's properties.
		/// </summary>
		public ArrayList OverrideProperties
		{
			get { return _overrides.Properties; }
		}

		protected internal override void InitializeElement(XmlNode elementNode)
		{
			XmlNode properties = elementNode.SelectSingleNode("properties");
			if (properties == null)
				return;
			foreach (XmlNode node in properties.ChildNodes)
				if (node is XmlElement)
					_overrides.Properties.Add(Project.CreateTask((XmlElement)node));
		}

		protected override void ExecuteTask()
		{
			Project nested = new Project(Path.Combine(Project.BaseDirectory, BuildFileName));
			foreach (IBuildListener listener in Project.BuildListeners)
				nested.BuildListeners.Add(listener);

			if (InheritAll)
				foreach (string name in new ArrayList((ICollection)Properties.Names))
					if (!name.StartsWith("nant.project.", StringComparison.Ordinal))
						nested.Properties[name] = Properties[name];

			foreach (PropertyTask property in OverrideProperties)
				nested.Properties[property.PropertyName] = Properties.ExpandProperties(property.Value, Location);

			nested.RunNested(DefaultTarget == null ? null : new string[] { DefaultTarget });
		}
	}

	/// <summary>
	/// Loads the tasks and function sets of an assembly.
	/// </summary>
	[TaskName("loadtasks")]
	public class LoadTasksTask : Task
	{
		[TaskAttribute("assembly", Required = true)]
		public FileInfo AssemblyPath { get; set; }

		protected override void ExecuteTask()
		{
			Log(Level.Verbose, "Loading tasks from '{0}'.", AssemblyPath.FullName);
			TypeRegistry.ScanAssembly(Assembly.LoadFrom(AssemblyPath.FullName));
		}
	}

	/// <summary>
	/// Logs a message.
	/// </summary>
	[TaskName("echo")]
	public class EchoTask : Task
	{
		private Level _level = Level.Info;

		[TaskAttribute("message", Required = true)]
		public string Message { get; set; }

		[TaskAttribute("level")]
		public Level MessageLevel
		{
			get { return _level; }
			set { _level = value; }
		}

		protected override void ExecuteTask()
		{
			Log(MessageLevel, Message);
		}
	}
}

namespace NAnt.Core.Types
{
	/// <summary>
	/// The &lt;properties&gt; element of &lt;nant&gt;: property tasks overriding the nested build's values.
	/// </summary>
	public class PropertySet
	{
		private readonly ArrayList _properties = new ArrayList();

		public ArrayList Properties
		{
			get { return _properties; }
		}
	}
}
