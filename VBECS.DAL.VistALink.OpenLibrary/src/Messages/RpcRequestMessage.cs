using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// Calls an RPC on the VistA server.
	/// </summary>
	public sealed class RpcRequestMessage : VistALinkMessage
	{
		private readonly RpcRequest _rpcRequest;

		public RpcRequestMessage(RpcRequest rpcRequest)
			: base(RpcRequestMessageType, "rpcRequest.xsd")
		{
			if(rpcRequest == null)
				throw new ArgumentNullException("rpcRequest");

			_rpcRequest = rpcRequest;
		}

		/// <summary>
		/// Deserialization constructor; the parameters are read with the default factory.
		/// </summary>
		internal RpcRequestMessage(XmlDocument sourceDoc)
			: this(sourceDoc, new RpcParameterXmlFactory())
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal RpcRequestMessage(XmlDocument sourceDoc, RpcParameterXmlFactory parameterFactory)
			: base(RpcRequestMessageType, "rpcRequest.xsd", sourceDoc)
		{
			_rpcRequest = new RpcRequest(sourceDoc.DocumentElement, parameterFactory);
		}

		public RpcRequest RpcRequest
		{
			get
			{
				return _rpcRequest;
			}
		}

		protected override void WriteXmlMessageBody(XmlWriter writer)
		{
			_rpcRequest.WriteRpcRequestToXml(writer);
		}
	}
}
