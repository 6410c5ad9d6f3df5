namespace renrelio.vbecs.DAL.HL7.OpenLibrary.Messages
{
	/// <summary>
	/// The answer to a general clinical order (ORG^O20).
	/// </summary>
	public class HL7OrgMessage : HL7ProtocolMessage
	{
		public HL7OrgMessage(string message)
			: base(message)
		{
		}
	}
}
