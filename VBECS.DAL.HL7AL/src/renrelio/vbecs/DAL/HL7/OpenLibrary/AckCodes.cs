namespace renrelio.vbecs.DAL.HL7.OpenLibrary
{
	/// <summary>
	/// Acknowledgment codes of MSA-1; each writes as its HL7 code.
	/// </summary>
	public sealed class AckCodes
	{
		/// <summary>
		/// AA: the message was accepted.
		/// </summary>
		public static readonly AckCodes Accept = new AckCodes("AA");
		/// <summary>
		/// AA: the receiving application accepted the message.
		/// </summary>
		public static readonly AckCodes ApplicationAccept = Accept;
		/// <summary>
		/// AE: the message was not processed because of an error.
		/// </summary>
		public static readonly AckCodes Error = new AckCodes("AE");

		private readonly string _code;

		private AckCodes(string code)
		{
			_code = code;
		}

		public override string ToString()
		{
			return _code;
		}
	}
}
