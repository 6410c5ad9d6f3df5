using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// A security response that carries only its status and an optional message.
	/// </summary>
	public abstract class SecuritySimpleResponseMessage : BaseResponseMessage
	{
		private const string SimpleResponseXsdName = "secSimpleResponse.xsd";
		private const string XMLCONSTS_MESSAGE_NODE_NAME = "Message";

		private readonly string _message;

		protected SecuritySimpleResponseMessage(string responseType, ResponseStatus responseStatus, string message)
			: base(SecurityResponseMessageType, SimpleResponseXsdName, responseType, responseStatus)
		{
			_message = message;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		protected SecuritySimpleResponseMessage(string responseType, XmlDocument sourceDoc, params ResponseStatus[] allowedStatuses)
			: base(SecurityResponseMessageType, SimpleResponseXsdName, responseType, sourceDoc, allowedStatuses)
		{
			_message = GetOptionalCDataValue(sourceDoc, XMLCONSTS_MESSAGE_NODE_NAME);
		}

		/// <summary>
		/// The server's message; null where it sent none.
		/// </summary>
		public string Message
		{
			get
			{
				return _message;
			}
		}

		protected override void WriteXmlResponseNodeContent(XmlWriter writer)
		{
			WriteOptionalCData(writer, XMLCONSTS_MESSAGE_NODE_NAME, _message);
		}
	}
}
