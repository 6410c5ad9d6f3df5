namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// How a remote handler serves requests: one instance for all, or one per call.
	/// </summary>
	public sealed class HandlerMode : StringEnum
	{
		public static readonly HandlerMode Singleton = new HandlerMode("singleton");
		public static readonly HandlerMode SingleCall = new HandlerMode("single call");

		private HandlerMode(string value)
			: base(value)
		{
		}

		/// <summary>
		/// Parses the string form used in messages.
		/// </summary>
		public static HandlerMode Parse(string value)
		{
			return Parse(value, Singleton, SingleCall);
		}
	}
}
