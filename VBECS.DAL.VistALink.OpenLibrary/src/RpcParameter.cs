using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// A parameter of an RPC request: its position and its value, serialized as a Param element
	/// whose type attribute tells the kind of value.
	/// </summary>
	public abstract class RpcParameter
	{
		internal const string XMLCONSTS_PARAM_NODE_NAME = "Param";
		internal const string XMLCONSTS_TYPE_ATTRIBUTE_NAME = "type";
		internal const string XMLCONSTS_POSITION_ATTRIBUTE_NAME = "position";

		private readonly ParameterPosition _position;

		/// <summary>
		/// Constructor
		/// </summary>
		protected RpcParameter(ParameterPosition position)
		{
			if(position == null)
				throw new ArgumentNullException("position");

			_position = position;
		}

		/// <summary>
		/// Reads the position of a Param element.
		/// </summary>
		protected static ParameterPosition ParsePosition(XmlElement paramElement)
		{
			try
			{
				return ParameterPosition.Parse(XmlUtility.ParseGetRequiredAttributeValue(paramElement, XMLCONSTS_POSITION_ATTRIBUTE_NAME));
			}
			catch(StringParseException e)
			{
				throw new XmlParseException(SR.Exceptions.XmlDeserializationFailedDueToInnerException(XMLCONSTS_PARAM_NODE_NAME, XMLCONSTS_POSITION_ATTRIBUTE_NAME), e);
			}
		}

		public ParameterPosition Position
		{
			get
			{
				return _position;
			}
		}

		/// <summary>
		/// The type attribute of the parameter's Param element.
		/// </summary>
		public abstract string ParameterType { get; }

		/// <summary>
		/// Serializes the parameter as a Param element.
		/// </summary>
		public void WriteParameterToXml(XmlWriter writer)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			writer.WriteStartElement(XMLCONSTS_PARAM_NODE_NAME);
			writer.WriteAttributeString(XMLCONSTS_TYPE_ATTRIBUTE_NAME, ParameterType);
			writer.WriteAttributeString(XMLCONSTS_POSITION_ATTRIBUTE_NAME, _position.ToString());
			WriteParameterValueToXml(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the value inside the Param element.
		/// </summary>
		protected abstract void WriteParameterValueToXml(XmlWriter writer);
	}
}
