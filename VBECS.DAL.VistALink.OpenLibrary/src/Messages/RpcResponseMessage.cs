/*
 * Carries an RPC's result text as a required Results CDATA element. It sits inside a Response of
 * type rpc with Success status, both when built from a string and when read from XML. A null
 * result is rejected, but an empty one is kept.
 */
using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// The result an RPC returned, as the server sent it.
	/// </summary>
	public sealed class RpcResponseMessage : BaseResponseMessage
	{
		internal const string ResponseTypeName = "rpc";
		private const string XMLCONSTS_RESULTS_NODE_NAME = "Results";

		private readonly string _rawRpcResult;

		public RpcResponseMessage(string rawRpcResult)
			: base(RpcResponseMessageType, "rpcResponse.xsd", ResponseTypeName, ResponseStatus.Success)
		{
			if(rawRpcResult == null)
				throw new ArgumentNullException("rawRpcResult");

			_rawRpcResult = rawRpcResult;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal RpcResponseMessage(XmlDocument sourceDoc)
			: base(RpcResponseMessageType, "rpcResponse.xsd", ResponseTypeName, sourceDoc, ResponseStatus.Success)
		{
			// The base constructor has already rejected any status other than Success, so only
			// success responses reach this read.
			_rawRpcResult = XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(GetResponseElement(sourceDoc), XMLCONSTS_RESULTS_NODE_NAME);
		}

		public string RawRpcResult
		{
			get
			{
				return _rawRpcResult;
			}
		}

		protected override void WriteXmlResponseNodeContent(XmlWriter writer)
		{
			// This writes the same element that the deserialization constructor reads back.
			XmlUtility.GenWriteElementWithCData(writer, XMLCONSTS_RESULTS_NODE_NAME, _rawRpcResult);
		}
	}
}
