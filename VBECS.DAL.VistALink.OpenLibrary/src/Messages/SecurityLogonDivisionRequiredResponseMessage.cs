using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// The sign-on needs the user to choose one of the divisions offered (at least two).
	/// </summary>
	public sealed class SecurityLogonDivisionRequiredResponseMessage : SecurityPartialSuccessResponseMessage
	{
		internal const string ResponseTypeName = "AV.Logon";

		public SecurityLogonDivisionRequiredResponseMessage(DivisionInfoCollection divisions, string postSignInText)
			: this(divisions, postSignInText, null)
		{
		}

		public SecurityLogonDivisionRequiredResponseMessage(DivisionInfoCollection divisions, string postSignInText, string message)
			: base(ResponseTypeName, DivisionRequiredReason, postSignInText, message, CheckDivisions(divisions))
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecurityLogonDivisionRequiredResponseMessage(XmlDocument sourceDoc)
			: base(ResponseTypeName, DivisionRequiredReason, sourceDoc)
		{
		}
	}
}
