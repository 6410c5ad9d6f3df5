using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// A message whose body is a Request element of a given type.
	/// </summary>
	public abstract class BaseRequestMessage : VistALinkMessage
	{
		internal const string XMLCONSTS_REQUEST_NODE_NAME = "Request";
		internal const string XMLCONSTS_TYPE_ATTRIBUTE_NAME = "type";

		private readonly string _requestType;

		protected BaseRequestMessage(string messageType, string xsdName, string requestType)
			: base(messageType, xsdName)
		{
			_requestType = requestType;
		}

		/// <summary>
		/// Deserialization constructor: checks the request type too.
		/// </summary>
		protected BaseRequestMessage(string messageType, string xsdName, string requestType, XmlDocument sourceDoc)
			: base(messageType, xsdName, sourceDoc)
		{
			_requestType = requestType;
			XmlUtility.ParseCheckRequiredAttributeValue(GetRequestElement(sourceDoc), XMLCONSTS_TYPE_ATTRIBUTE_NAME, requestType);
		}

		/// <summary>
		/// The Request element of a message document.
		/// </summary>
		protected static XmlElement GetRequestElement(XmlDocument sourceDoc)
		{
			return XmlUtility.ParseGetRequiredElementByUniqueTagName(sourceDoc, XMLCONSTS_REQUEST_NODE_NAME);
		}

		protected override void WriteXmlMessageBody(XmlWriter writer)
		{
			writer.WriteStartElement(XMLCONSTS_REQUEST_NODE_NAME);
			writer.WriteAttributeString(XMLCONSTS_TYPE_ATTRIBUTE_NAME, _requestType);
			WriteXmlRequestNodeContent(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the request's own attributes, then its child elements.
		/// </summary>
		protected virtual void WriteXmlRequestNodeContent(XmlWriter writer)
		{
		}
	}
}
