/*
 * Carries the server's setup and introductory information as a security response whose status is
 * Success. It is either built from a RemoteServerSetupAndIntroInfo, which must not be null, or
 * read from a document whose Response element RemoteServerSetupAndIntroInfo.Parse reads. Writing
 * hands the same object to WriteSetupAndIntroInfoToXml.
 */
using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// The server's setup and introductory text, sent before sign-on.
	/// </summary>
	public sealed class SecuritySetupAndIntroResponseMessage : BaseResponseMessage
	{
		internal const string ResponseTypeName = "AV.SetupAndIntroText";

		private readonly RemoteServerSetupAndIntroInfo _serverSetupAndIntroInfo;

		public SecuritySetupAndIntroResponseMessage(RemoteServerSetupAndIntroInfo serverSetupAndIntroInfo)
			: base(SecurityResponseMessageType, "secSetupIntroResponse.xsd", ResponseTypeName, ResponseStatus.Success)
		{
			if(serverSetupAndIntroInfo == null)
				throw new ArgumentNullException("serverSetupAndIntroInfo");

			_serverSetupAndIntroInfo = serverSetupAndIntroInfo;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecuritySetupAndIntroResponseMessage(XmlDocument sourceDoc)
			: base(SecurityResponseMessageType, "secSetupIntroResponse.xsd", ResponseTypeName, sourceDoc, ResponseStatus.Success)
		{
			try
			{
				_serverSetupAndIntroInfo = RemoteServerSetupAndIntroInfo.Parse(GetResponseElement(sourceDoc));
			}
			catch(StringParseException e)
			{
				// A StringParseException from Parse is wrapped in an XmlParseException naming this
				// class and the Response node, the exception type the factory documents for
				// invalid content.
				throw new XmlParseException(SR.Exceptions.XmlDeserializationFailedDueToInnerException(GetType().Name, XMLCONSTS_RESPONSE_NODE_NAME), e);
			}
		}

		public RemoteServerSetupAndIntroInfo ServerSetupAndIntroInfo
		{
			get
			{
				return _serverSetupAndIntroInfo;
			}
		}

		protected override void WriteXmlResponseNodeContent(XmlWriter writer)
		{
			_serverSetupAndIntroInfo.WriteSetupAndIntroInfoToXml(writer);
		}
	}
}
