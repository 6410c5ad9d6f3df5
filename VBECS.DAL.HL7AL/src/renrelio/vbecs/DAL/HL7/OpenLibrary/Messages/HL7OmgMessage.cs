namespace renrelio.vbecs.DAL.HL7.OpenLibrary.Messages
{
	/// <summary>
	/// A general clinical order (OMG^O19) from CPRS: its PID, ORC, OBR and OBX segments.
	/// </summary>
	public class HL7OmgMessage : HL7ProtocolMessage
	{
		public HL7OmgMessage(string message)
			: base(message)
		{
		}

		public string[] PID
		{
			get { return GetSegment("PID"); }
		}

		public string[] ORC
		{
			get { return GetSegment("ORC"); }
		}

		public string[] OBR
		{
			get { return GetSegment("OBR"); }
		}

		public string[] OBX
		{
			get { return GetSegment("OBX"); }
		}

		/// <summary>
		/// ORC-1; empty where the message has no ORC.
		/// </summary>
		public string OrderControlCode
		{
			get { return ORC.Length > 1 ? ORC[1] : string.Empty; }
		}

		/// <summary>
		/// The components of OBR-4 (identifier, text, coding system, ...).
		/// </summary>
		public string[] UniversalServiceID
		{
			get
			{
				string[] obr = OBR;
				return obr.Length > 4 ? obr[4].Split(Delimiters[1]) : new string[0];
			}
		}
	}
}
