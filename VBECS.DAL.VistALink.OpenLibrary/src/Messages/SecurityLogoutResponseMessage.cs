using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// The server's answer to a logout.
	/// </summary>
	public sealed class SecurityLogoutResponseMessage : SecuritySimpleResponseMessage
	{
		internal const string ResponseTypeName = "AV.Logout";

		public SecurityLogoutResponseMessage()
			: base(ResponseTypeName, ResponseStatus.Success, null)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecurityLogoutResponseMessage(XmlDocument sourceDoc)
			: base(ResponseTypeName, sourceDoc, ResponseStatus.Success, ResponseStatus.Failure)
		{
		}
	}
}
