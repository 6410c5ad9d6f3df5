namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Which side a fault is blamed on.
	/// </summary>
	public sealed class FaultCode : StringEnum
	{
		public static readonly FaultCode Server = new FaultCode("Server");
		public static readonly FaultCode Client = new FaultCode("Client");

		private FaultCode(string value)
			: base(value)
		{
		}

		/// <summary>
		/// Parses the string form used in messages.
		/// </summary>
		public static FaultCode Parse(string value)
		{
			return Parse(value, Server, Client);
		}
	}
}
