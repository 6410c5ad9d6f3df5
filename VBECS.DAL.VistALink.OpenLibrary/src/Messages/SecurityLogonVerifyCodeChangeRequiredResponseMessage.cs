using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// The sign-on needs a new verify code before it goes on.
	/// </summary>
	public sealed class SecurityLogonVerifyCodeChangeRequiredResponseMessage : SecurityPartialSuccessResponseMessage
	{
		internal const string ResponseTypeName = "AV.Logon";

		public SecurityLogonVerifyCodeChangeRequiredResponseMessage(string postSignInText, string message)
			: base(ResponseTypeName, VerifyCodeChangeRequiredReason, postSignInText, message, null)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecurityLogonVerifyCodeChangeRequiredResponseMessage(XmlDocument sourceDoc)
			: base(ResponseTypeName, VerifyCodeChangeRequiredReason, sourceDoc)
		{
		}
	}
}
