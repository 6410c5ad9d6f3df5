using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// Asks the VistALink listener to close the connection.
	/// </summary>
	public sealed class VistALinkCloseSocketRequestMessage : BaseRequestMessage
	{
		internal const string RequestTypeName = "closeSocket";

		public VistALinkCloseSocketRequestMessage()
			: base(SystemRequestMessageType, "vlSimpleRequest.xsd", RequestTypeName)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal VistALinkCloseSocketRequestMessage(XmlDocument sourceDoc)
			: base(SystemRequestMessageType, "vlSimpleRequest.xsd", RequestTypeName, sourceDoc)
		{
		}
	}
}
