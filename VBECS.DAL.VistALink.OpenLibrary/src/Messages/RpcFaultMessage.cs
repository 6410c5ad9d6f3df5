using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// A fault raised by an RPC.
	/// </summary>
	public sealed class RpcFaultMessage : BaseFaultMessage
	{
		public RpcFaultMessage(FaultInfo faultInfo)
			: base(RpcFaultMessageType, "rpcFault.xsd", faultInfo)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal RpcFaultMessage(XmlDocument sourceDoc)
			: base(RpcFaultMessageType, "rpcFault.xsd", sourceDoc)
		{
		}
	}
}
