using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// Asks the server for its setup and introductory text before sign-on.
	/// </summary>
	public sealed class SecuritySetupAndIntroRequestMessage : BaseRequestMessage
	{
		internal const string RequestTypeName = "AV.SetupAndIntroText";

		public SecuritySetupAndIntroRequestMessage()
			: base(SecurityRequestMessageType, "secSimpleRequest.xsd", RequestTypeName)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecuritySetupAndIntroRequestMessage(XmlDocument sourceDoc)
			: base(SecurityRequestMessageType, "secSimpleRequest.xsd", RequestTypeName, sourceDoc)
		{
		}
	}
}
