using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// The verify code was changed; the user must now choose one of the divisions offered.
	/// </summary>
	public sealed class SecurityUpdateVerifyCodeDivisionRequiredResponseMessage : SecurityPartialSuccessResponseMessage
	{
		internal const string ResponseTypeName = "AV.UpdateVC";

		public SecurityUpdateVerifyCodeDivisionRequiredResponseMessage(DivisionInfoCollection divisions, string message)
			: base(ResponseTypeName, DivisionRequiredReason, null, message, CheckDivisions(divisions))
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecurityUpdateVerifyCodeDivisionRequiredResponseMessage(XmlDocument sourceDoc)
			: base(ResponseTypeName, DivisionRequiredReason, sourceDoc)
		{
		}
	}
}
