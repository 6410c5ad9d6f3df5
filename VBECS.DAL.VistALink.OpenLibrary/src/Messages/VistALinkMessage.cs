using System;
using System.IO;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// Base of the VistALink messages: a VistaLink document element naming the message type,
	/// checked against the message's XSD when it is read.
	/// </summary>
	public abstract class VistALinkMessage
	{
		internal const string XMLCONSTS_VISTALINK_NODE_NAME = "VistaLink";
		internal const string XMLCONSTS_MESSAGE_TYPE_ATTRIBUTE_NAME = "messageType";
		private const string XMLCONSTS_VERSION_ATTRIBUTE_NAME = "version";
		private const string XMLCONSTS_VERSION_ATTRIBUTE_VALUE = "1.0";

		// Message types, by protocol and kind.
		internal const string SystemRequestMessageType = "veldania.med.foundations.vistalink.system.request";
		internal const string SystemResponseMessageType = "veldania.med.foundations.vistalink.system.response";
		internal const string SystemFaultMessageType = "veldania.med.foundations.vistalink.system.fault";
		internal const string SecurityRequestMessageType = "veldania.med.foundations.security.request";
		internal const string SecurityResponseMessageType = "veldania.med.foundations.security.response";
		internal const string SecurityFaultMessageType = "veldania.med.foundations.security.fault";
		internal const string RpcRequestMessageType = "veldania.med.foundations.rpc.request";
		internal const string RpcResponseMessageType = "veldania.med.foundations.rpc.response";
		internal const string RpcFaultMessageType = "veldania.med.foundations.rpc.fault";

		private readonly string _messageType;
		private readonly string _xsdName;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="messageType">Message type the document element names.</param>
		/// <param name="xsdName">Name of the XSD that the message's XML meets.</param>
		protected VistALinkMessage(string messageType, string xsdName)
		{
			if(messageType == null)
				throw new ArgumentNullException("messageType");
			if(xsdName == null)
				throw new ArgumentNullException("xsdName");

			_messageType = messageType;
			_xsdName = xsdName;
		}

		/// <summary>
		/// Deserialization constructor: checks the document against the XSD and the message type.
		/// </summary>
		/// <exception cref="XmlParseException">If the document is not a message of this type.</exception>
		protected VistALinkMessage(string messageType, string xsdName, XmlDocument sourceDoc)
			: this(messageType, xsdName)
		{
			if(sourceDoc == null)
				throw new ArgumentNullException("sourceDoc");
			if(sourceDoc.DocumentElement == null)
				throw new XmlParseException(SR.Exceptions.VistALinkMessageXmlDocumentElementNotFound(XMLCONSTS_VISTALINK_NODE_NAME));

			VistALinkMessageXmlVsXsdValidator.ValidateXmlStringVsVistALinkMessageXsd(xsdName, sourceDoc.OuterXml);
			XmlElement rootElement = XmlUtility.ParseValidateConvertNodeToElement(sourceDoc.DocumentElement, XMLCONSTS_VISTALINK_NODE_NAME);
			XmlUtility.ParseCheckRequiredAttributeValue(rootElement, XMLCONSTS_MESSAGE_TYPE_ATTRIBUTE_NAME, messageType);
			XmlUtility.ParseCheckRequiredAttributeValue(rootElement, XMLCONSTS_VERSION_ATTRIBUTE_NAME, XMLCONSTS_VERSION_ATTRIBUTE_VALUE);
		}

		/// <summary>
		/// Message type the document element names.
		/// </summary>
		public string MessageType
		{
			get
			{
				return _messageType;
			}
		}

		/// <summary>
		/// Name of the XSD that the message's XML meets.
		/// </summary>
		public string XsdName
		{
			get
			{
				return _xsdName;
			}
		}

		/// <summary>
		/// The message's XML, without declaration.
		/// </summary>
		public string ToXmlString()
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(stringWriter);

			writer.WriteStartElement(XMLCONSTS_VISTALINK_NODE_NAME);
			writer.WriteAttributeString(XMLCONSTS_MESSAGE_TYPE_ATTRIBUTE_NAME, _messageType);
			writer.WriteAttributeString(XMLCONSTS_VERSION_ATTRIBUTE_NAME, XMLCONSTS_VERSION_ATTRIBUTE_VALUE);
			WriteXmlMessageBody(writer);
			writer.WriteEndElement();
			writer.Flush();

			return stringWriter.ToString();
		}

		/// <summary>
		/// The message's XML as it goes on the wire.
		/// </summary>
		public byte[] ToXmlByteArray()
		{
			return GlobalConfig.NetworkMessageEncoding.GetBytes(ToXmlString());
		}

		/// <summary>
		/// The message's XML as a document.
		/// </summary>
		public XmlDocument ToXmlDocument()
		{
			XmlDocument result = new XmlDocument();
			result.LoadXml(ToXmlString());
			return result;
		}

		/// <summary>
		/// Writes what the document element holds.
		/// </summary>
		protected abstract void WriteXmlMessageBody(XmlWriter writer);
	}
}
