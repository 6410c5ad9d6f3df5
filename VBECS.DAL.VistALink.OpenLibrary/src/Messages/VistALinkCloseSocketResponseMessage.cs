using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// The VistALink listener's answer to a close socket request.
	/// </summary>
	public sealed class VistALinkCloseSocketResponseMessage : BaseResponseMessage
	{
		internal const string ResponseTypeName = "closeSocket";

		public VistALinkCloseSocketResponseMessage(ResponseStatus responseStatus)
			: base(SystemResponseMessageType, "vlSimpleResponse.xsd", ResponseTypeName, responseStatus)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal VistALinkCloseSocketResponseMessage(XmlDocument sourceDoc)
			: base(SystemResponseMessageType, "vlSimpleResponse.xsd", ResponseTypeName, sourceDoc, ResponseStatus.Success, ResponseStatus.Failure)
		{
		}
	}
}
