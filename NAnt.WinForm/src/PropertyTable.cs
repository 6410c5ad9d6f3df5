using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace NAnt.WinForm
{
	/// <summary>
	/// A property that a PropertyTable shows: its name, type, category and description, an optional
	/// type converter and further attributes (ReadOnly, choices).
	/// </summary>
	public class PropertySpec
	{
		public PropertySpec(string name, string typeName, string category, string description)
		{
			Name = name;
			TypeName = typeName;
			Category = category;
			Description = description;
			Attributes = new Attribute[0];
		}

		public PropertySpec(string name, Type type, string category, string description)
			: this(name, type.AssemblyQualifiedName, category, description)
		{
		}

		public string Name { get; private set; }

		public string TypeName { get; private set; }

		public string Category { get; private set; }

		public string Description { get; private set; }

		/// <summary>
		/// Assembly-qualified name of the TypeConverter to edit the value with; null for the
		/// type's own.
		/// </summary>
		public string ConverterTypeName { get; set; }

		public Attribute[] Attributes { get; set; }
	}

	/// <summary>
	/// A set of properties defined at run time, with their values, that a PropertyGrid shows and
	/// edits as if they were the properties of a class.
	/// </summary>
	public class PropertyTable : ICustomTypeDescriptor
	{
		private readonly List<PropertySpec> _properties = new List<PropertySpec>();
		private readonly Hashtable _values = new Hashtable();

		public List<PropertySpec> Properties
		{
			get { return _properties; }
		}

		/// <summary>
		/// The value of a property by name; null where none is set.
		/// </summary>
		public object this[string name]
		{
			get { return _values[name]; }
			set { _values[name] = value; }
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptor[] descriptors = new PropertyDescriptor[_properties.Count];
			for (int i = 0; i < descriptors.Length; i++)
				descriptors[i] = new PropertySpecDescriptor(_properties[i], this);
			return new PropertyDescriptorCollection(descriptors);
		}

		public PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		public PropertyDescriptor GetDefaultProperty() { return null; }
		public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		public object GetPropertyOwner(PropertyDescriptor pd) { return this; }

		/// <summary>
		/// Reads and writes one PropertySpec's value in its table.
		/// </summary>
		private sealed class PropertySpecDescriptor : PropertyDescriptor
		{
			private readonly PropertySpec _spec;
			private readonly PropertyTable _table;

			public PropertySpecDescriptor(PropertySpec spec, PropertyTable table)
				: base(spec.Name, Describe(spec))
			{
				_spec = spec;
				_table = table;
			}

			private static Attribute[] Describe(PropertySpec spec)
			{
				ArrayList attributes = new ArrayList(spec.Attributes);
				attributes.Add(new CategoryAttribute(spec.Category));
				attributes.Add(new DescriptionAttribute(spec.Description));
				return (Attribute[])attributes.ToArray(typeof(Attribute));
			}

			public override Type ComponentType
			{
				get { return typeof(PropertyTable); }
			}

			public override bool IsReadOnly
			{
				get { return Attributes.Contains(ReadOnlyAttribute.Yes); }
			}

			public override Type PropertyType
			{
				get { return Type.GetType(_spec.TypeName); }
			}

			public override TypeConverter Converter
			{
				get
				{
					return _spec.ConverterTypeName == null ? base.Converter :
						(TypeConverter)Activator.CreateInstance(Type.GetType(_spec.ConverterTypeName));
				}
			}

			public override bool CanResetValue(object component) { return false; }
			public override void ResetValue(object component) { }
			public override bool ShouldSerializeValue(object component) { return false; }

			public override object GetValue(object component)
			{
				return _table[_spec.Name];
			}

			public override void SetValue(object component, object value)
			{
				_table[_spec.Name] = value;
			}
		}
	}

	/// <summary>
	/// The values a property may be chosen from.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class CustomChoicesAttributeList : Attribute
	{
		private readonly string[] _choices;

		public CustomChoicesAttributeList(string[] choices)
		{
			_choices = choices;
		}

		public string[] Choices
		{
			get { return _choices; }
		}
	}

	/// <summary>
	/// Offers a drop-down of the property's CustomChoicesAttributeList, and only those values.
	/// </summary>
	public class CustomChoicesTypeConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return Choices(context) != null;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(Choices(context));
		}

		private static string[] Choices(ITypeDescriptorContext context)
		{
			if (context == null || context.PropertyDescriptor == null)
				return null;
			CustomChoicesAttributeList choices = (CustomChoicesAttributeList)context.PropertyDescriptor.Attributes[typeof(CustomChoicesAttributeList)];
			return choices == null ? null : choices.Choices;
		}
	}
}
