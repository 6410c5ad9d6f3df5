using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// A fault of the VistALink listener itself.
	/// </summary>
	public sealed class VistALinkFaultMessage : BaseFaultMessage
	{
		public VistALinkFaultMessage(FaultInfo faultInfo)
			: base(SystemFaultMessageType, "vlFault.xsd", faultInfo)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal VistALinkFaultMessage(XmlDocument sourceDoc)
			: base(SystemFaultMessageType, "vlFault.xsd", sourceDoc)
		{
		}
	}
}
