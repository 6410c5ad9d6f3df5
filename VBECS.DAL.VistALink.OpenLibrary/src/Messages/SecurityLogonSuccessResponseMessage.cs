/*
 * Reports a successful AV.Logon sign-on with Success status, carrying the server's post sign-in
 * text. That text is a required PostSignInText CDATA element. When the message is built directly,
 * the text may be empty but not null.
 */
using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// The sign-on succeeded; the server sends its post sign-in text.
	/// </summary>
	public sealed class SecurityLogonSuccessResponseMessage : BaseResponseMessage
	{
		internal const string ResponseTypeName = "AV.Logon";
		private const string XMLCONSTS_POST_SIGN_IN_TEXT_NODE_NAME = "PostSignInText";

		private readonly string _postSignInText;

		public SecurityLogonSuccessResponseMessage(string postSignInText)
			: base(SecurityResponseMessageType, "secLogonResponse.xsd", ResponseTypeName, ResponseStatus.Success)
		{
			if(postSignInText == null)
				throw new ArgumentNullException("postSignInText");

			_postSignInText = postSignInText;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecurityLogonSuccessResponseMessage(XmlDocument sourceDoc)
			: base(SecurityResponseMessageType, "secLogonResponse.xsd", ResponseTypeName, sourceDoc, ResponseStatus.Success)
		{
			// The base constructor has already checked the type and rejected any status other than
			// Success before this required element is read.
			_postSignInText = XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(GetResponseElement(sourceDoc), XMLCONSTS_POST_SIGN_IN_TEXT_NODE_NAME);
		}

		public string PostSignInText
		{
			get
			{
				return _postSignInText;
			}
		}

		protected override void WriteXmlResponseNodeContent(XmlWriter writer)
		{
			// This writes the element that the deserialization constructor reads.
			XmlUtility.GenWriteElementWithCData(writer, XMLCONSTS_POST_SIGN_IN_TEXT_NODE_NAME, _postSignInText);
		}
	}
}
