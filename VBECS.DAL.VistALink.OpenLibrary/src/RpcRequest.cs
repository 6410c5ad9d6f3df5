using System;
using System.Xml;

using System.Diagnostics.CodeAnalysis;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Class that represents an RPC Request to be sent to the VistA M server.
	/// </summary>
	public class RpcRequest
	{
		// XML-related constants for deserialization
		private const string XMLCONSTS_RPCREQUEST_NODE_NAME = "Request";
		private const string XMLCONSTS_RPCREQUEST_RPCNAME_ATTRIBUTE_NAME = "rpcName";
		private const string XMLCONSTS_RPCREQUEST_VERSION_ATTRIBUTE_NAME = "version";
		private const string XMLCONSTS_RPCREQUEST_VERSION_ATTRIBUTE_VALUE = "1.0";
		private const string XMLCONSTS_RPCREQUEST_RPC_CLIENT_TIMEOUT_ATTRIBUTE_NAME = "rpcClientTimeOut";
		private const string XMLCONSTS_RPCCONTEXT_NODE_NAME = "RpcContext";

		//***// Private member variables; initialized in c'tor //***//
		private readonly string _rpcName;
		private readonly string _rpcSecurityContext;
		private readonly Timeout _rpcTimeout;
		private readonly RpcParameterCollection _parameters;

		//***// Constructors //***//
		public RpcRequest(string rpcName, string rpcSecurityContext)
			: this(rpcName, rpcSecurityContext, null)
		{
		}

		/// <summary>
		/// A null timeout is replaced by GlobalConfig.DefaultRpcRequestTimeout. Only null is
		/// rejected for the name and context; empty strings are accepted as they are.
		/// </summary>
		public RpcRequest(string rpcName, string rpcSecurityContext, Timeout rpcTimeout)
		{
			// The reported parameter name comes from the attribute-name constant, so renaming that
			// constant changes the name shown in this exception.
			if(rpcName == null)
				throw new ArgumentNullException(XMLCONSTS_RPCREQUEST_RPCNAME_ATTRIBUTE_NAME);
			if(rpcSecurityContext == null)
				throw new ArgumentNullException("rpcSecurityContext");

			_rpcName = rpcName;
			_rpcSecurityContext = rpcSecurityContext;
			if(rpcTimeout == null)
				_rpcTimeout = GlobalConfig.DefaultRpcRequestTimeout;
			else
				_rpcTimeout = rpcTimeout;
			_parameters = new RpcParameterCollection();
		}

		/// <summary>
		/// c'tor to create an RpcRequest from an XML element.
		/// </summary>
		/// <param name="rootElement">Element containing the Request part of a message string.</param>
		/// <param name="parameterFactory">Factory used to deserialize RPC parameters.</param>
		/// <exception cref="XmlParseException">Thrown if the input string is not a valid serialized RpcRequest.</exception>
		/// <exception cref="ArgumentNullException">If either argument is null.</exception>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
		public RpcRequest(XmlElement rootElement, RpcParameterXmlFactory parameterFactory)
		{
			if(rootElement == null)
				throw new ArgumentNullException("rootElement");
			if(parameterFactory == null)
				throw new ArgumentNullException("parameterFactory");

			// The Request element must occur exactly once under rootElement.
			XmlElement requestElement = XmlUtility.ParseGetRequiredElementByUniqueTagName(rootElement, XMLCONSTS_RPCREQUEST_NODE_NAME);

			// confirm this is the right version to deserialize
			XmlUtility.ParseCheckRequiredAttributeValue(requestElement, XMLCONSTS_RPCREQUEST_VERSION_ATTRIBUTE_NAME, XMLCONSTS_RPCREQUEST_VERSION_ATTRIBUTE_VALUE);

			// The version is checked before any other field is read, so a request of another
			// version fails here rather than partway through.
			_rpcName = XmlUtility.ParseGetRequiredAttributeValue(requestElement, XMLCONSTS_RPCREQUEST_RPCNAME_ATTRIBUTE_NAME);

			// The timeout is stored as whole seconds, the same form ToStringSeconds writes out.
			_rpcTimeout = Timeout.ParseStringInSeconds(XmlUtility.ParseGetRequiredAttributeValue(requestElement, XMLCONSTS_RPCREQUEST_RPC_CLIENT_TIMEOUT_ATTRIBUTE_NAME));

			try
			{
				// An ArgumentException from decoding the RpcContext CDATA is rewrapped, so callers
				// see only XmlParseException for bad input.
				_rpcSecurityContext = VistAObfuscator.Deobfuscate(XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(requestElement, XMLCONSTS_RPCCONTEXT_NODE_NAME));
			}
			catch(ArgumentException e)
			{
				throw new XmlParseException(SR.Exceptions.XmlDeserializationFailedDueToInnerException(GetType().Name, XMLCONSTS_RPCCONTEXT_NODE_NAME), e);
			}

			// Parameters are parsed last, from the same Request element.
			_parameters = RpcParameterCollection.Parse(requestElement, parameterFactory);
		}

		/// <summary>
		/// Serialize to XML.
		/// </summary>
		/// <param name="writer">XML stream writer onto which this object will be serialized.</param>
		/// <exception cref="ArgumentNullException">If input is null.</exception>
		public void WriteRpcRequestToXml(XmlWriter writer)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			// The attributes must be written before any child element, because XmlWriter accepts
			// attributes only while the start tag is open. The element order here mirrors what the
			// XML constructor reads.
			writer.WriteStartElement(XMLCONSTS_RPCREQUEST_NODE_NAME);
			writer.WriteAttributeString(XMLCONSTS_RPCREQUEST_RPCNAME_ATTRIBUTE_NAME, _rpcName);
			writer.WriteAttributeString(XMLCONSTS_RPCREQUEST_VERSION_ATTRIBUTE_NAME, XMLCONSTS_RPCREQUEST_VERSION_ATTRIBUTE_VALUE);
			writer.WriteAttributeString(XMLCONSTS_RPCREQUEST_RPC_CLIENT_TIMEOUT_ATTRIBUTE_NAME, _rpcTimeout.ToStringSeconds());

			writer.WriteStartElement(XMLCONSTS_RPCCONTEXT_NODE_NAME);
			writer.WriteCData(VistAObfuscator.Obfuscate(_rpcSecurityContext));
			writer.WriteEndElement();

			_parameters.WriteCollectionToXml(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Accessor for RpcName.
		/// </summary>
		public string RpcName
		{
			get
			{
				return _rpcName;
			}
		}

		/// <summary>
		/// Accessor for RpcSecurityContext
		/// </summary>
		public string RpcSecurityContext
		{
			get
			{
				return _rpcSecurityContext;
			}
		}

		/// <summary>
		/// Accessor for RpcTimeout.
		/// </summary>
		public Timeout RpcTimeout
		{
			get
			{
				return _rpcTimeout;
			}
		}

		/// <summary>
		/// Accessor for parameters collection; empty if no parameters were supplied in c'tor or via the mutator methods in this collection.
		/// </summary>
		public RpcParameterCollection Parameters
		{
			get
			{
				// This returns the live collection, so changes made through it show up in the next
				// WriteRpcRequestToXml.
				return _parameters;
			}
		}
	}
}
