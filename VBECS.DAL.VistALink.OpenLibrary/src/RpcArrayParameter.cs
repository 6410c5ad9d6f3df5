/*
 * Holds an M array parameter as a Hashtable of subscript to value and moves it to and from XML. In
 * XML it is an Indices element with one Index child per entry, each carrying name and value
 * attributes. Parse builds the table from those children and gets the position through the base
 * class's ParsePosition. The writer is called by RpcParameter.WriteParameterToXml inside the Param
 * element.
 */
using System;
using System.Collections;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// An RPC parameter holding an M array: values by subscript.
	/// </summary>
	public class RpcArrayParameter : RpcParameter
	{
		internal const string ParameterTypeName = "array";
		private const string XMLCONSTS_INDICES_NODE_NAME = "Indices";
		private const string XMLCONSTS_INDEX_NODE_NAME = "Index";
		private const string XMLCONSTS_NAME_ATTRIBUTE_NAME = "name";
		private const string XMLCONSTS_VALUE_ATTRIBUTE_NAME = "value";

		private readonly Hashtable _values;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="position">Position of the parameter, from 1.</param>
		/// <param name="values">Values by subscript; neither may be null.</param>
		public RpcArrayParameter(int position, Hashtable values)
			: this(new ParameterPosition(position), values)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public RpcArrayParameter(ParameterPosition position, Hashtable values)
			: base(position)
		{
			if(values == null)
				throw new ArgumentNullException("values");

			// Hashtable keys cannot be null, so checking values covers every entry; the error
			// message names the position.
			foreach(DictionaryEntry entry in values)
				if(entry.Value == null)
					throw new ArgumentException(SR.Exceptions.RpcParameterNullValuesAreNotAllowed(position), "values");

			// The table is kept as given, not copied, and Values returns the same instance.
			_values = values;
		}

		/// <summary>
		/// Deserializes the parameter from its Param element.
		/// </summary>
		public static RpcArrayParameter Parse(XmlElement paramElement)
		{
			if(paramElement == null)
				throw new ArgumentNullException("paramElement");

			Hashtable values = new Hashtable();
			XmlElement indices = XmlUtility.ParseGetRequiredElementByUniqueTagName(paramElement, XMLCONSTS_INDICES_NODE_NAME);

			foreach(XmlElement index in XmlUtility.ParseGetChildElements(indices))
			{
				string name = XmlUtility.ParseGetRequiredAttributeValue(index, XMLCONSTS_NAME_ATTRIBUTE_NAME);
				// Checked before Add so a repeated name becomes XmlParseException rather than the
				// ArgumentException Hashtable.Add would throw.
				if(values.ContainsKey(name))
					throw new XmlParseException(SR.Exceptions.DuplicateIndexKeyDuringRpcArrayParameterDeserialization(name));
				values.Add(name, XmlUtility.ParseGetRequiredAttributeValue(index, XMLCONSTS_VALUE_ATTRIBUTE_NAME));
			}

			// The position is parsed after the indices, so a bad Index is reported before a bad
			// position.
			return new RpcArrayParameter(ParsePosition(paramElement), values);
		}

		/// <summary>
		/// Values by subscript.
		/// </summary>
		public Hashtable Values
		{
			get
			{
				return _values;
			}
		}

		public override string ParameterType
		{
			get
			{
				return ParameterTypeName;
			}
		}

		protected override void WriteParameterValueToXml(XmlWriter writer)
		{
			writer.WriteStartElement(XMLCONSTS_INDICES_NODE_NAME);
			// Entries come out in Hashtable order, which need not match insertion order.
			foreach(DictionaryEntry entry in _values)
			{
				writer.WriteStartElement(XMLCONSTS_INDEX_NODE_NAME);
				// Keys and values are written with ToString, and Parse reads them back as strings,
				// so an integer key 1 returns as the string "1".
				writer.WriteAttributeString(XMLCONSTS_NAME_ATTRIBUTE_NAME, entry.Key.ToString());
				writer.WriteAttributeString(XMLCONSTS_VALUE_ATTRIBUTE_NAME, entry.Value.ToString());
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}
}
