/*
 * Builds or reads the VistALink listener's answer to a heartbeat, a system response with no body.
 * When read, its status must be Success or Failure; the public constructor accepts any status.
 */
using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// The VistALink listener's answer to a heartbeat.
	/// </summary>
	public sealed class VistALinkHeartbeatResponseMessage : BaseResponseMessage
	{
		internal const string ResponseTypeName = "heartbeat";

		public VistALinkHeartbeatResponseMessage(ResponseStatus responseStatus)
			: base(SystemResponseMessageType, "vlSimpleResponse.xsd", ResponseTypeName, responseStatus)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal VistALinkHeartbeatResponseMessage(XmlDocument sourceDoc)
			: base(SystemResponseMessageType, "vlSimpleResponse.xsd", ResponseTypeName, sourceDoc, ResponseStatus.Success, ResponseStatus.Failure)
		{
		}
	}
}
