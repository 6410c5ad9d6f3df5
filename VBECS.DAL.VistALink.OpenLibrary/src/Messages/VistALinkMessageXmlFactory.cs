/*
 * Turns VistALink message XML into the matching message object. ParseXmlCreateVistALinkMessage
 * loads the string into a document, and CreateVistALinkMessage then reads the messageType
 * attribute of the VistaLink root. Fault, RPC request and RPC response types each map straight to
 * one class. System and security requests and responses are told apart by the type attribute of
 * their Request or Response element, and partial-success responses also by their reason attribute.
 * The chosen class's deserialization constructor then does the full XSD and content check.
 */
using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// Creates the message object that a VistALink message's XML stands for, chosen by its message
	/// type and by the type, status and reason of its Request or Response element.
	/// </summary>
	public class VistALinkMessageXmlFactory
	{
		/// <summary>
		/// Held only to pass to RpcRequestMessage, which reads the request's parameters with it.
		/// </summary>
		private readonly RpcParameterXmlFactory _parameterFactory;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parameterFactory">Factory that reads the parameters of RPC requests.</param>
		public VistALinkMessageXmlFactory(RpcParameterXmlFactory parameterFactory)
		{
			if(parameterFactory == null)
				throw new ArgumentNullException("parameterFactory");

			_parameterFactory = parameterFactory;
		}

		/// <summary>
		/// Parses the XML and creates the message it holds.
		/// </summary>
		/// <exception cref="MalformedVistALinkMessageXmlSourceException">If the XML is not well-formed.</exception>
		/// <exception cref="XmlParseException">If it is no message this factory knows, or not a valid one.</exception>
		public VistALinkMessage ParseXmlCreateVistALinkMessage(string sourceXml)
		{
			if(sourceXml == null)
				throw new ArgumentNullException("sourceXml");

			XmlDocument doc = new XmlDocument();
			// Only an XmlException, meaning text that is not well-formed, is wrapped here; errors
			// from creating the message pass through unchanged.
			try
			{
				doc.LoadXml(sourceXml);
			}
			catch(XmlException e)
			{
				throw new MalformedVistALinkMessageXmlSourceException(e);
			}

			return CreateVistALinkMessage(doc);
		}

		/// <summary>
		/// Creates the message a parsed document holds.
		/// </summary>
		public virtual VistALinkMessage CreateVistALinkMessage(XmlDocument doc)
		{
			if(doc == null)
				throw new ArgumentNullException("doc");
			if(doc.DocumentElement == null)
				throw new XmlParseException(SR.Exceptions.VistALinkMessageXmlDocumentElementNotFound(VistALinkMessage.XMLCONSTS_VISTALINK_NODE_NAME));

			// Only the root element's name and its messageType are checked here; the XSD, the
			// version and the body are checked by the constructor chosen below.
			XmlElement root = XmlUtility.ParseValidateConvertNodeToElement(doc.DocumentElement, VistALinkMessage.XMLCONSTS_VISTALINK_NODE_NAME);
			string messageType = XmlUtility.ParseGetRequiredAttributeValue(root, VistALinkMessage.XMLCONSTS_MESSAGE_TYPE_ATTRIBUTE_NAME);

			switch(messageType)
			{
				case VistALinkMessage.SystemFaultMessageType:
					return new VistALinkFaultMessage(doc);
				case VistALinkMessage.SecurityFaultMessageType:
					return new SecurityFaultMessage(doc);
				case VistALinkMessage.RpcFaultMessageType:
					return new RpcFaultMessage(doc);
				case VistALinkMessage.RpcRequestMessageType:
					return new RpcRequestMessage(doc, _parameterFactory);
				case VistALinkMessage.RpcResponseMessageType:
					return new RpcResponseMessage(doc);
				case VistALinkMessage.SystemRequestMessageType:
				case VistALinkMessage.SecurityRequestMessageType:
					// System and security requests share one lookup, keyed on the message type
					// plus the Request element's type attribute, so the same type name under the
					// two message types can map to different classes.
					return CreateRequestMessage(doc, messageType, GetTypeAttribute(doc, BaseRequestMessage.XMLCONSTS_REQUEST_NODE_NAME));
				case VistALinkMessage.SystemResponseMessageType:
				case VistALinkMessage.SecurityResponseMessageType:
					return CreateResponseMessage(doc, messageType);
			}

			// A messageType that matches no case, an empty one included, ends here.
			throw new XmlParseException(SR.Exceptions.StringEnumValueNotFound(messageType, VistALinkMessage.XMLCONSTS_MESSAGE_TYPE_ATTRIBUTE_NAME));
		}

		private static string GetTypeAttribute(XmlDocument doc, string elementName)
		{
			// Reads the required type attribute of the named element; here it is used only for the
			// Request element.
			return XmlUtility.ParseGetRequiredAttributeValue(XmlUtility.ParseGetRequiredElementByUniqueTagName(doc, elementName), BaseRequestMessage.XMLCONSTS_TYPE_ATTRIBUTE_NAME);
		}

		private static VistALinkMessage CreateRequestMessage(XmlDocument doc, string messageType, string requestType)
		{
			// Keys join message type and request type with a bar, e.g. SystemRequestMessageType +
			// "|heartbeat" for a heartbeat. The case labels are built the same way from each
			// class's RequestTypeName, so changing a constant changes which XML is accepted.
			switch(messageType + "|" + requestType)
			{
				case VistALinkMessage.SystemRequestMessageType + "|" + VistALinkHeartbeatRequestMessage.RequestTypeName:
					return new VistALinkHeartbeatRequestMessage(doc);
				case VistALinkMessage.SystemRequestMessageType + "|" + VistALinkCloseSocketRequestMessage.RequestTypeName:
					return new VistALinkCloseSocketRequestMessage(doc);
				case VistALinkMessage.SecurityRequestMessageType + "|" + SecuritySetupAndIntroRequestMessage.RequestTypeName:
					return new SecuritySetupAndIntroRequestMessage(doc);
				case VistALinkMessage.SecurityRequestMessageType + "|" + SecurityGetUserDemographicsRequestMessage.RequestTypeName:
					return new SecurityGetUserDemographicsRequestMessage(doc);
				case VistALinkMessage.SecurityRequestMessageType + "|" + SecurityLogoutRequestMessage.RequestTypeName:
					return new SecurityLogoutRequestMessage(doc);
				case VistALinkMessage.SecurityRequestMessageType + "|" + SecuritySelectDivisionRequestMessage.RequestTypeName:
					return new SecuritySelectDivisionRequestMessage(doc);
				case VistALinkMessage.SecurityRequestMessageType + "|" + SecurityLogonRequestMessage.RequestTypeName:
					return new SecurityLogonRequestMessage(doc);
				case VistALinkMessage.SecurityRequestMessageType + "|" + SecurityUpdateVerifyCodeRequestMessage.RequestTypeName:
					return new SecurityUpdateVerifyCodeRequestMessage(doc);
			}

			// An unknown pair reports only the request type, even when the message type is the
			// part that does not match.
			throw new XmlParseException(SR.Exceptions.StringEnumValueNotFound(requestType, BaseRequestMessage.XMLCONSTS_REQUEST_NODE_NAME));
		}

		private static VistALinkMessage CreateResponseMessage(XmlDocument doc, string messageType)
		{
			XmlElement response = XmlUtility.ParseGetRequiredElementByUniqueTagName(doc, BaseResponseMessage.XMLCONSTS_RESPONSE_NODE_NAME);
			string responseType = XmlUtility.ParseGetRequiredAttributeValue(response, BaseResponseMessage.XMLCONSTS_TYPE_ATTRIBUTE_NAME);
			string status = XmlUtility.ParseGetRequiredAttributeValue(response, BaseResponseMessage.XMLCONSTS_STATUS_ATTRIBUTE_NAME);

			// Partial-success responses are dispatched first because one response type can map to
			// several classes. For example, AV.UpdateVC with reason divisionRequired gives
			// SecurityUpdateVerifyCodeDivisionRequiredResponseMessage, and AV.UpdateVC with any
			// other status gives SecurityUpdateVerifyCodeResponseMessage. The status text must
			// equal the enum member's name exactly.
			if(status == ResponseStatus.PartialSuccess.ToString())
			{
				// GetAttribute returns an empty string when reason is absent, so such a response
				// matches no case and is rejected below; the message type is not part of this key.
				switch(responseType + "|" + response.GetAttribute(SecurityPartialSuccessResponseMessage.XMLCONSTS_REASON_ATTRIBUTE_NAME))
				{
					case SecurityLogonVerifyCodeChangeRequiredResponseMessage.ResponseTypeName + "|" + SecurityPartialSuccessResponseMessage.VerifyCodeChangeRequiredReason:
						return new SecurityLogonVerifyCodeChangeRequiredResponseMessage(doc);
					case SecurityLogonDivisionRequiredResponseMessage.ResponseTypeName + "|" + SecurityPartialSuccessResponseMessage.DivisionRequiredReason:
						return new SecurityLogonDivisionRequiredResponseMessage(doc);
					case SecurityUpdateVerifyCodeDivisionRequiredResponseMessage.ResponseTypeName + "|" + SecurityPartialSuccessResponseMessage.DivisionRequiredReason:
						return new SecurityUpdateVerifyCodeDivisionRequiredResponseMessage(doc);
				}
				throw new XmlParseException(SR.Exceptions.PartialSuccessInvalidResponseStatus(responseType));
			}

			switch(messageType + "|" + responseType)
			{
				case VistALinkMessage.SystemResponseMessageType + "|" + VistALinkHeartbeatResponseMessage.ResponseTypeName:
					return new VistALinkHeartbeatResponseMessage(doc);
				case VistALinkMessage.SystemResponseMessageType + "|" + VistALinkCloseSocketResponseMessage.ResponseTypeName:
					return new VistALinkCloseSocketResponseMessage(doc);
				case VistALinkMessage.SecurityResponseMessageType + "|" + SecurityLogoutResponseMessage.ResponseTypeName:
					return new SecurityLogoutResponseMessage(doc);
				case VistALinkMessage.SecurityResponseMessageType + "|" + SecuritySelectDivisionResponseMessage.ResponseTypeName:
					return new SecuritySelectDivisionResponseMessage(doc);
				case VistALinkMessage.SecurityResponseMessageType + "|" + SecurityUpdateVerifyCodeResponseMessage.ResponseTypeName:
					return new SecurityUpdateVerifyCodeResponseMessage(doc);
				case VistALinkMessage.SecurityResponseMessageType + "|" + SecuritySetupAndIntroResponseMessage.ResponseTypeName:
					return new SecuritySetupAndIntroResponseMessage(doc);
				case VistALinkMessage.SecurityResponseMessageType + "|" + SecurityGetUserDemographicsResponseMessage.ResponseTypeName:
					return new SecurityGetUserDemographicsResponseMessage(doc);
				case VistALinkMessage.SecurityResponseMessageType + "|" + SecurityLogonSuccessResponseMessage.ResponseTypeName:
					// The logon response type maps to two classes: status Success gives the
					// success message, and any other status that is not PartialSuccess gives the
					// failure message.
					if(status == ResponseStatus.Success.ToString())
						return new SecurityLogonSuccessResponseMessage(doc);
					return new SecurityLogonFailureResponseMessage(doc);
			}

			// Unknown pairs end here, including a security response type sent under the system
			// message type.
			throw new XmlParseException(SR.Exceptions.StringEnumValueNotFound(responseType, BaseResponseMessage.XMLCONSTS_RESPONSE_NODE_NAME));
		}
	}
}
