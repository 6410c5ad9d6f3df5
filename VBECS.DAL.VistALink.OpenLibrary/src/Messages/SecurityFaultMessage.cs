using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// A fault raised while signing on or off.
	/// </summary>
	public sealed class SecurityFaultMessage : BaseFaultMessage
	{
		public SecurityFaultMessage(FaultInfo faultInfo)
			: base(SecurityFaultMessageType, "secFault.xsd", faultInfo)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecurityFaultMessage(XmlDocument sourceDoc)
			: base(SecurityFaultMessageType, "secFault.xsd", sourceDoc)
		{
		}
	}
}
