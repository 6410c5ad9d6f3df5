using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// Keeps the connection to the VistALink listener alive.
	/// </summary>
	public sealed class VistALinkHeartbeatRequestMessage : BaseRequestMessage
	{
		internal const string RequestTypeName = "heartbeat";

		public VistALinkHeartbeatRequestMessage()
			: base(SystemRequestMessageType, "vlSimpleRequest.xsd", RequestTypeName)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal VistALinkHeartbeatRequestMessage(XmlDocument sourceDoc)
			: base(SystemRequestMessageType, "vlSimpleRequest.xsd", RequestTypeName, sourceDoc)
		{
		}
	}
}
