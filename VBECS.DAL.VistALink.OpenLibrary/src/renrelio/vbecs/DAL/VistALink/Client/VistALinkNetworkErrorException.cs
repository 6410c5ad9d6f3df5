using System;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;

namespace renrelio.vbecs.DAL.VistALink.Client
{
	/// <summary>
	/// The VistALink server could not be reached, or the connection to it was lost.
	/// </summary>
	public class VistALinkNetworkErrorException : VistALinkException
	{
		/// <summary>
		/// Constructs the exception with the indicated message and the network error behind it.
		/// </summary>
		public VistALinkNetworkErrorException(string message, Exception inner)
			: base(message, inner)
		{ }
	}
}
