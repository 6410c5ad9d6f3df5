using System;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Base of the exceptions raised by the VistALink library.
	/// </summary>
	public class VistALinkException : ApplicationException
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public VistALinkException()
		{ }

		/// <summary>
		/// Constructs a VistALinkException with the indicated message.
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		public VistALinkException(string message)
			: base(message)
		{ }

		/// <summary>
		/// Constructs a VistALinkException with the indicated message
		/// and inner exception.
		/// </summary>
		/// <param name="message">Message of the exception.</param>
		/// <param name="inner">Inner exception.</param>
		public VistALinkException(string message, Exception inner)
			: base(message, inner)
		{ }
	}
}
