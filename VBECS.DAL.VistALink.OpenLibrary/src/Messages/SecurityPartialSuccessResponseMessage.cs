using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// A security response that needs one more step from the user; its reason attribute tells
	/// which. It may carry the post sign-in text, a message and the divisions to choose from.
	/// </summary>
	public abstract class SecurityPartialSuccessResponseMessage : BaseResponseMessage
	{
		internal const string XMLCONSTS_REASON_ATTRIBUTE_NAME = "reason";
		internal const string VerifyCodeChangeRequiredReason = "verifyCodeChangeRequired";
		internal const string DivisionRequiredReason = "divisionRequired";
		private const string XMLCONSTS_POST_SIGN_IN_TEXT_NODE_NAME = "PostSignInText";
		private const string XMLCONSTS_MESSAGE_NODE_NAME = "Message";
		private const string XMLCONSTS_DIVISIONS_NODE_NAME = "Divisions";

		private readonly string _reason;
		private readonly string _postSignInText;
		private readonly string _message;
		private readonly DivisionInfoCollection _divisions;

		/// <summary>
		/// Constructor; the text, the message and the divisions may be null.
		/// </summary>
		protected SecurityPartialSuccessResponseMessage(string responseType, string reason, string postSignInText, string message, DivisionInfoCollection divisions)
			: base(SecurityResponseMessageType, "secPartialSuccessResponse.xsd", responseType, ResponseStatus.PartialSuccess)
		{
			_reason = reason;
			_postSignInText = postSignInText;
			_message = message;
			_divisions = divisions;
		}

		/// <summary>
		/// Deserialization constructor: checks the reason.
		/// </summary>
		protected SecurityPartialSuccessResponseMessage(string responseType, string reason, XmlDocument sourceDoc)
			: base(SecurityResponseMessageType, "secPartialSuccessResponse.xsd", responseType, sourceDoc, ResponseStatus.PartialSuccess)
		{
			XmlElement responseElement = GetResponseElement(sourceDoc);
			XmlUtility.ParseCheckRequiredAttributeValue(responseElement, XMLCONSTS_REASON_ATTRIBUTE_NAME, reason);

			_reason = reason;
			_postSignInText = GetOptionalCDataValue(sourceDoc, XMLCONSTS_POST_SIGN_IN_TEXT_NODE_NAME);
			_message = GetOptionalCDataValue(sourceDoc, XMLCONSTS_MESSAGE_NODE_NAME);
			if(XmlUtility.ParseGetOptionalElementByUniqueTagName(responseElement, XMLCONSTS_DIVISIONS_NODE_NAME) != null)
				_divisions = DivisionInfoCollection.Parse(responseElement);
		}

		/// <summary>
		/// Checks that a division list offers a choice.
		/// </summary>
		protected static DivisionInfoCollection CheckDivisions(DivisionInfoCollection divisions)
		{
			if(divisions == null)
				throw new ArgumentNullException("divisions");
			if(divisions.Count < 2)
				throw new ArgumentOutOfRangeException("divisions", SR.Exceptions.DivisionListAtLeastTwoEntriesRequired());

			return divisions;
		}

		/// <summary>
		/// The post sign-in text; null where the server sent none.
		/// </summary>
		public string PostSignInText
		{
			get
			{
				return _postSignInText;
			}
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

		/// <summary>
		/// The divisions to choose from; null where none were sent.
		/// </summary>
		public DivisionInfoCollection Divisions
		{
			get
			{
				return _divisions;
			}
		}

		protected override void WriteXmlResponseNodeContent(XmlWriter writer)
		{
			writer.WriteAttributeString(XMLCONSTS_REASON_ATTRIBUTE_NAME, _reason);
			WriteOptionalCData(writer, XMLCONSTS_POST_SIGN_IN_TEXT_NODE_NAME, _postSignInText);
			WriteOptionalCData(writer, XMLCONSTS_MESSAGE_NODE_NAME, _message);
			if(_divisions != null)
				_divisions.WriteDivisionsToXml(writer);
		}
	}
}
