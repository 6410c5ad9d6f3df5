using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// A message whose body is a Response element of a given type and status.
	/// </summary>
	public abstract class BaseResponseMessage : VistALinkMessage
	{
		internal const string XMLCONSTS_RESPONSE_NODE_NAME = "Response";
		internal const string XMLCONSTS_TYPE_ATTRIBUTE_NAME = "type";
		internal const string XMLCONSTS_STATUS_ATTRIBUTE_NAME = "status";

		private readonly string _responseType;
		private readonly ResponseStatus _responseStatus;

		protected BaseResponseMessage(string messageType, string xsdName, string responseType, ResponseStatus responseStatus)
			: base(messageType, xsdName)
		{
			if(responseStatus == null)
				throw new ArgumentNullException("responseStatus");

			_responseType = responseType;
			_responseStatus = responseStatus;
		}

		/// <summary>
		/// Deserialization constructor: checks the response type and reads the status, which must
		/// be one of the allowed ones.
		/// </summary>
		protected BaseResponseMessage(string messageType, string xsdName, string responseType, XmlDocument sourceDoc, params ResponseStatus[] allowedStatuses)
			: base(messageType, xsdName, sourceDoc)
		{
			XmlElement responseElement = GetResponseElement(sourceDoc);
			_responseType = responseType;
			XmlUtility.ParseCheckRequiredAttributeValue(responseElement, XMLCONSTS_TYPE_ATTRIBUTE_NAME, responseType);

			string status = XmlUtility.ParseGetRequiredAttributeValue(responseElement, XMLCONSTS_STATUS_ATTRIBUTE_NAME);
			foreach(ResponseStatus allowedStatus in allowedStatuses)
				if(allowedStatus.ToString() == status)
					_responseStatus = allowedStatus;

			if(_responseStatus == null)
				throw new XmlParseException(SR.Exceptions.InvalidResponseStatusFoundDuringDeserialization(GetType().Name, String.Join<ResponseStatus>(", ", allowedStatuses), status));
		}

		/// <summary>
		/// The Response element of a message document.
		/// </summary>
		protected static XmlElement GetResponseElement(XmlDocument sourceDoc)
		{
			return XmlUtility.ParseGetRequiredElementByUniqueTagName(sourceDoc, XMLCONSTS_RESPONSE_NODE_NAME);
		}

		/// <summary>
		/// Text of an optional CDATA element of the Response; null where it is absent.
		/// </summary>
		protected static string GetOptionalCDataValue(XmlDocument sourceDoc, string elementName)
		{
			XmlElement responseElement = GetResponseElement(sourceDoc);

			return XmlUtility.ParseGetOptionalElementByUniqueTagName(responseElement, elementName) == null ? null :
				XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(responseElement, elementName);
		}

		public ResponseStatus ResponseStatus
		{
			get
			{
				return _responseStatus;
			}
		}

		protected override void WriteXmlMessageBody(XmlWriter writer)
		{
			writer.WriteStartElement(XMLCONSTS_RESPONSE_NODE_NAME);
			writer.WriteAttributeString(XMLCONSTS_TYPE_ATTRIBUTE_NAME, _responseType);
			writer.WriteAttributeString(XMLCONSTS_STATUS_ATTRIBUTE_NAME, _responseStatus.ToString());
			WriteXmlResponseNodeContent(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the response's child elements.
		/// </summary>
		protected virtual void WriteXmlResponseNodeContent(XmlWriter writer)
		{
		}

		/// <summary>
		/// Writes an optional CDATA element; nothing where the text is null.
		/// </summary>
		protected static void WriteOptionalCData(XmlWriter writer, string elementName, string text)
		{
			if(text != null)
				XmlUtility.GenWriteElementWithCData(writer, elementName, text);
		}
	}
}
