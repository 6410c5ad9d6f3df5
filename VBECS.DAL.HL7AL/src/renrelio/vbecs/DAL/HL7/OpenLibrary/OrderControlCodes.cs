namespace renrelio.vbecs.DAL.HL7.OpenLibrary
{
	/// <summary>
	/// Order control codes of ORC-1; each writes as its HL7 code.
	/// </summary>
	public sealed class OrderControlCodes
	{
		/// <summary>
		/// OK: the order was accepted.
		/// </summary>
		public static readonly OrderControlCodes OK = new OrderControlCodes("OK");

		private readonly string _code;

		private OrderControlCodes(string code)
		{
			_code = code;
		}

		public override string ToString()
		{
			return _code;
		}
	}
}
