// Stand-in for NAnt's attributes (NAnt.Core.Attributes): how tasks and functions declare their
// build-file names. Written from the project's callers.
using System;

namespace NAnt.Core.Attributes
{
	/// <summary>
	/// The element name a task class answers to in a build file.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class TaskNameAttribute : Attribute
	{
		public TaskNameAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	/// <summary>
	/// The build-file attribute a task property is set from.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited = true)]
	public sealed class TaskAttributeAttribute : Attribute
	{
		public TaskAttributeAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public bool Required { get; set; }
	}

	/// <summary>
	/// Refuses an empty value for a task attribute where AllowEmpty is false.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited = true)]
	public sealed class StringValidatorAttribute : Attribute
	{
		public StringValidatorAttribute()
		{
			AllowEmpty = true;
		}

		public bool AllowEmpty { get; set; }
	}

	/// <summary>
	/// The prefix that a class's functions are called by, as in ${prefix::name(...)}.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class FunctionSetAttribute : Attribute
	{
		public FunctionSetAttribute(string prefix, string category)
		{
			Prefix = prefix;
			Category = category;
		}

		public string Prefix { get; private set; }

		public string Category { get; private set; }
	}

	/// <summary>
	/// The name a method is called by within its function set.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	public sealed class FunctionAttribute : Attribute
	{
		public FunctionAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}
}
