namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Outcome a response message reports.
	/// </summary>
	public sealed class ResponseStatus : StringEnum
	{
		public static readonly ResponseStatus Success = new ResponseStatus("success");
		public static readonly ResponseStatus Failure = new ResponseStatus("failure");
		public static readonly ResponseStatus PartialSuccess = new ResponseStatus("partialSuccess");

		private ResponseStatus(string value)
			: base(value)
		{
		}

		/// <summary>
		/// Parses the string form used in messages.
		/// </summary>
		public static ResponseStatus Parse(string value)
		{
			return Parse(value, Success, Failure, PartialSuccess);
		}
	}
}
