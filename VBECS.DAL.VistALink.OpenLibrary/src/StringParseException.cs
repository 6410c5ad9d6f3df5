using System;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Exception that indicates a problem parsing a string.
	/// </summary>
	public class StringParseException : FlatMediumParseException
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public StringParseException()
		{ }
		
		/// <summary>
		/// Constructs a StringParseException with the indicated message.
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		public StringParseException(string message)
			: base(message)
		{ }
		
		/// <summary>
		/// Constructs a StringParseException with the indicated message
		/// and inner exception.
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		/// <param name="inner">Inner exception.</param>
		public StringParseException(string message, Exception inner)
			: base(message, inner)
		{ }
	}
}
