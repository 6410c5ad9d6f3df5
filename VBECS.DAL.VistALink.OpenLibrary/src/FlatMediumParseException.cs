using System;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Exception that indicates a problem parsing data from a flat medium (a string or an XML document).
	/// </summary>
	public class FlatMediumParseException : VistALinkException
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FlatMediumParseException()
		{ }

		/// <summary>
		/// Constructs a FlatMediumParseException with the indicated message.
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		public FlatMediumParseException(string message)
			: base(message)
		{ }

		/// <summary>
		/// Constructs a FlatMediumParseException with the indicated message
		/// and inner exception.
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		/// <param name="inner">Inner exception.</param>
		public FlatMediumParseException(string message, Exception inner)
			: base(message, inner)
		{ }
	}
}
