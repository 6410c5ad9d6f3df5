using System;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;

namespace renrelio.vbecs.DAL.VistALink.Client
{
	/// <summary>
	/// An RPC was interrupted on the client's side: its answer did not come within its timeout.
	/// </summary>
	public class VistALinkClientRPCException : VistALinkException
	{
		/// <summary>
		/// Constructs the exception with the indicated message and the error behind it.
		/// </summary>
		public VistALinkClientRPCException(string message, Exception inner)
			: base(message, inner)
		{ }
	}
}
