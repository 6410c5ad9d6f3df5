using renrelio.vbecs.DAL.HL7.OpenLibrary.Messages;

namespace renrelio.vbecs.DAL.HL7.OpenLibrary
{
	/// <summary>
	/// Turns HL7 text into the message class of its MSH-9 message type.
	/// </summary>
	public sealed class VbecsHL7Bridge
	{
		private VbecsHL7Bridge()
		{
		}

		/// <summary>
		/// An HL7OmgMessage, HL7OrgMessage or HL7AckMessage by the message type; any other type
		/// gives a plain HL7ProtocolMessage.
		/// </summary>
		public static HL7ProtocolMessage BuildHL7ProtocolMessage(string message)
		{
			string messageType = HL7Utility.ParseGetHL7MessageTypeAndTriggerEventString(message).Split('~')[0];
			switch (messageType)
			{
				case "OMG":
					return new HL7OmgMessage(message);
				case "ORG":
					return new HL7OrgMessage(message);
				case "ACK":
					return new HL7AckMessage(message);
				default:
					return new HL7ProtocolMessage(message);
			}
		}
	}
}
