using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// An RPC parameter holding one string.
	/// </summary>
	public class RpcStringParameter : RpcParameter
	{
		internal const string ParameterTypeName = "string";

		private readonly string _value;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="position">Position of the parameter, from 1.</param>
		/// <param name="value">The value; null is not allowed.</param>
		public RpcStringParameter(int position, string value)
			: this(new ParameterPosition(position), value)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public RpcStringParameter(ParameterPosition position, string value)
			: base(position)
		{
			if(value == null)
				throw new ArgumentNullException("value", SR.Exceptions.RpcParameterNullValuesAreNotAllowed(position));

			_value = value;
		}

		/// <summary>
		/// Deserializes the parameter from its Param element.
		/// </summary>
		public static RpcStringParameter Parse(XmlElement paramElement)
		{
			if(paramElement == null)
				throw new ArgumentNullException("paramElement");

			foreach(XmlNode childNode in paramElement.ChildNodes)
				if(childNode.NodeType == XmlNodeType.CDATA)
					return new RpcStringParameter(ParsePosition(paramElement), childNode.Value);

			return new RpcStringParameter(ParsePosition(paramElement), String.Empty);
		}

		public string Value
		{
			get
			{
				return _value;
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
			writer.WriteCData(_value);
		}
	}
}
