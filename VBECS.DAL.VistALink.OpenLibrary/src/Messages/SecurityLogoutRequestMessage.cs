/*
 * Builds or reads the sign-off security request, which has no body beyond its message type, XSD
 * name and request type.
 */
using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// Signs the user off.
	/// </summary>
	public sealed class SecurityLogoutRequestMessage : BaseRequestMessage
	{
		/// <summary>
		/// The factory pairs this name with the security request message type to pick this class.
		/// </summary>
		internal const string RequestTypeName = "AV.Logout";

		public SecurityLogoutRequestMessage()
			: base(SecurityRequestMessageType, "secSimpleRequest.xsd", RequestTypeName)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecurityLogoutRequestMessage(XmlDocument sourceDoc)
			: base(SecurityRequestMessageType, "secSimpleRequest.xsd", RequestTypeName, sourceDoc)
		{
		}
	}
}
