using System;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Exception that indicates a problem parsing XML.
	/// </summary>
	public class XmlParseException : FlatMediumParseException
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public XmlParseException()
		{ }

		/// <summary>
		/// Constructs a XmlParseException with the indicated message.
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		public XmlParseException(string message)
			: base(message)
		{ }

		/// <summary>
		/// Constructs a XmlParseException with the indicated message
		/// and inner exception.
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		/// <param name="inner">Inner exception.</param>
		public XmlParseException(string message, Exception inner)
			: base(message, inner)
		{ }
	}
}
