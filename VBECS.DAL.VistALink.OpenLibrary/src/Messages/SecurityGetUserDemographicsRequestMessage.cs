using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// Asks for the signed-on user's name, details and division.
	/// </summary>
	public sealed class SecurityGetUserDemographicsRequestMessage : BaseRequestMessage
	{
		internal const string RequestTypeName = "AV.GetUserDemographics";

		public SecurityGetUserDemographicsRequestMessage()
			: base(SecurityRequestMessageType, "secSimpleRequest.xsd", RequestTypeName)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecurityGetUserDemographicsRequestMessage(XmlDocument sourceDoc)
			: base(SecurityRequestMessageType, "secSimpleRequest.xsd", RequestTypeName, sourceDoc)
		{
		}
	}
}
