using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// Signs on with an access and a verify code, optionally asking to change the verify code.
	/// The codes travel obfuscated.
	/// </summary>
	public sealed class SecurityLogonRequestMessage : BaseRequestMessage
	{
		internal const string RequestTypeName = "AV.Logon";
		private const string XMLCONSTS_REQUEST_CVC_ATTRIBUTE_NAME = "requestCvc";
		private const string XMLCONSTS_ACCESS_CODE_NODE_NAME = "AccessCode";
		private const string XMLCONSTS_VERIFY_CODE_NODE_NAME = "VerifyCode";

		private readonly VistASecurityCode _accessCode;
		private readonly VistASecurityCode _verifyCode;
		private readonly bool _requestVerifyCodeChange;

		public SecurityLogonRequestMessage(VistASecurityCode accessCode, VistASecurityCode verifyCode, bool requestVerifyCodeChange)
			: base(SecurityRequestMessageType, "secLogonRequest.xsd", RequestTypeName)
		{
			if(accessCode == null)
				throw new ArgumentNullException("accessCode");
			if(verifyCode == null)
				throw new ArgumentNullException("verifyCode");

			_accessCode = accessCode;
			_verifyCode = verifyCode;
			_requestVerifyCodeChange = requestVerifyCodeChange;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecurityLogonRequestMessage(XmlDocument sourceDoc)
			: base(SecurityRequestMessageType, "secLogonRequest.xsd", RequestTypeName, sourceDoc)
		{
			XmlElement requestElement = GetRequestElement(sourceDoc);
			// XmlConvert.ToBoolean accepts "true", "false", "1" and "0", and throws
			// FormatException on anything else. It sits outside the try below, so that
			// FormatException is not rewrapped.
			_requestVerifyCodeChange = XmlConvert.ToBoolean(XmlUtility.ParseGetRequiredAttributeValue(requestElement, XMLCONSTS_REQUEST_CVC_ATTRIBUTE_NAME));

			try
			{
				// Both codes are read in one try. A StringParseException from either becomes an
				// XmlParseException carrying the inner message.
				_accessCode = VistASecurityCode.ParseVistAObfuscatedString(XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(requestElement, XMLCONSTS_ACCESS_CODE_NODE_NAME));
				_verifyCode = VistASecurityCode.ParseVistAObfuscatedString(XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(requestElement, XMLCONSTS_VERIFY_CODE_NODE_NAME));
			}
			catch(StringParseException e)
			{
				throw new XmlParseException(SR.Exceptions.SecurityLogonRequestUnableToParseAccessCodes(e.Message), e);
			}
		}

		public VistASecurityCode AccessCode
		{
			get
			{
				return _accessCode;
			}
		}

		public VistASecurityCode VerifyCode
		{
			get
			{
				return _verifyCode;
			}
		}

		public bool RequestVerifyCodeChange
		{
			get
			{
				return _requestVerifyCodeChange;
			}
		}

		protected override void WriteXmlRequestNodeContent(XmlWriter writer)
		{
			// The attribute goes before the two CDATA children, because XmlWriter refuses
			// attributes after element content. XmlConvert.ToString writes "true" or "false",
			// which ToBoolean reads back.
			writer.WriteAttributeString(XMLCONSTS_REQUEST_CVC_ATTRIBUTE_NAME, XmlConvert.ToString(_requestVerifyCodeChange));
			XmlUtility.GenWriteElementWithCData(writer, XMLCONSTS_ACCESS_CODE_NODE_NAME, _accessCode.ToVistAObfuscatedString());
			XmlUtility.GenWriteElementWithCData(writer, XMLCONSTS_VERIFY_CODE_NODE_NAME, _verifyCode.ToVistAObfuscatedString());
		}
	}
}
