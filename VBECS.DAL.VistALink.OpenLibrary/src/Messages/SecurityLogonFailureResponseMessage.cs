using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// The server refused the sign-on; the message tells why.
	/// </summary>
	public sealed class SecurityLogonFailureResponseMessage : SecuritySimpleResponseMessage
	{
		internal const string ResponseTypeName = "AV.Logon";

		public SecurityLogonFailureResponseMessage(string message)
			: base(ResponseTypeName, ResponseStatus.Failure, message)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecurityLogonFailureResponseMessage(XmlDocument sourceDoc)
			: base(ResponseTypeName, sourceDoc, ResponseStatus.Failure)
		{
		}
	}
}
