/*
 * Builds or reads the security request that changes the user's verify code, carrying the old code,
 * the new code and its confirmation. Each code is held as a VistASecurityCode. On the wire each
 * code goes in its own CDATA element under Request, in the string form that VistASecurityCode
 * produces and parses. The public constructor demands all three codes. The deserialization
 * constructor requires each element and turns any parse failure into an XmlParseException.
 */
using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// Changes the user's verify code: the old one, the new one and its confirmation, obfuscated.
	/// </summary>
	public sealed class SecurityUpdateVerifyCodeRequestMessage : BaseRequestMessage
	{
		internal const string RequestTypeName = "AV.UpdateVC";
		private const string XMLCONSTS_OLD_VERIFY_CODE_NODE_NAME = "OldVerifyCode";
		private const string XMLCONSTS_NEW_VERIFY_CODE_NODE_NAME = "NewVerifyCode";
		private const string XMLCONSTS_CONFIRM_VERIFY_CODE_NODE_NAME = "ConfirmVerifyCode";

		private readonly VistASecurityCode _oldVerifyCode;
		private readonly VistASecurityCode _newVerifyCode;
		private readonly VistASecurityCode _confirmVerifyCode;

		public SecurityUpdateVerifyCodeRequestMessage(VistASecurityCode oldVerifyCode, VistASecurityCode newVerifyCode, VistASecurityCode confirmVerifyCode)
			: base(SecurityRequestMessageType, "secUpdateVerifyRequest.xsd", RequestTypeName)
		{
			// All three codes are required because WriteXmlRequestNodeContent calls a method on
			// each one.
			if(oldVerifyCode == null)
				throw new ArgumentNullException("oldVerifyCode");
			if(newVerifyCode == null)
				throw new ArgumentNullException("newVerifyCode");
			if(confirmVerifyCode == null)
				throw new ArgumentNullException("confirmVerifyCode");

			_oldVerifyCode = oldVerifyCode;
			_newVerifyCode = newVerifyCode;
			_confirmVerifyCode = confirmVerifyCode;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecurityUpdateVerifyCodeRequestMessage(XmlDocument sourceDoc)
			: base(SecurityRequestMessageType, "secUpdateVerifyRequest.xsd", RequestTypeName, sourceDoc)
		{
			XmlElement requestElement = GetRequestElement(sourceDoc);

			// If any one of the three codes fails to parse, the whole read is aborted; the
			// StringParseException's message is put into the XmlParseException text, and the
			// original is kept as the inner exception.
			try
			{
				_oldVerifyCode = VistASecurityCode.ParseVistAObfuscatedString(XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(requestElement, XMLCONSTS_OLD_VERIFY_CODE_NODE_NAME));
				_newVerifyCode = VistASecurityCode.ParseVistAObfuscatedString(XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(requestElement, XMLCONSTS_NEW_VERIFY_CODE_NODE_NAME));
				_confirmVerifyCode = VistASecurityCode.ParseVistAObfuscatedString(XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(requestElement, XMLCONSTS_CONFIRM_VERIFY_CODE_NODE_NAME));
			}
			catch(StringParseException e)
			{
				throw new XmlParseException(SR.Exceptions.SecurityLogonRequestUnableToParseAccessCodes(e.Message), e);
			}
		}

		public VistASecurityCode OldVerifyCode
		{
			get { return _oldVerifyCode; }
		}

		public VistASecurityCode NewVerifyCode
		{
			get { return _newVerifyCode; }
		}

		public VistASecurityCode ConfirmVerifyCode
		{
			get { return _confirmVerifyCode; }
		}

		/// <summary>
		/// Writes the three elements in the order old, new, confirm, under the same names the
		/// deserialization constructor looks up.
		/// </summary>
		protected override void WriteXmlRequestNodeContent(XmlWriter writer)
		{
			XmlUtility.GenWriteElementWithCData(writer, XMLCONSTS_OLD_VERIFY_CODE_NODE_NAME, _oldVerifyCode.ToVistAObfuscatedString());
			XmlUtility.GenWriteElementWithCData(writer, XMLCONSTS_NEW_VERIFY_CODE_NODE_NAME, _newVerifyCode.ToVistAObfuscatedString());
			XmlUtility.GenWriteElementWithCData(writer, XMLCONSTS_CONFIRM_VERIFY_CODE_NODE_NAME, _confirmVerifyCode.ToVistAObfuscatedString());
		}
	}
}
