using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// The server's answer to a verify code change.
	/// </summary>
	public sealed class SecurityUpdateVerifyCodeResponseMessage : SecuritySimpleResponseMessage
	{
		internal const string ResponseTypeName = "AV.UpdateVC";

		public SecurityUpdateVerifyCodeResponseMessage(ResponseStatus responseStatus, string message)
			: base(ResponseTypeName, responseStatus, message)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecurityUpdateVerifyCodeResponseMessage(XmlDocument sourceDoc)
			: base(ResponseTypeName, sourceDoc, ResponseStatus.Success, ResponseStatus.Failure)
		{
		}
	}
}
