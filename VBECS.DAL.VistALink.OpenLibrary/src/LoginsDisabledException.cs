using System;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// The VistA server does not accept logins at this time.
	/// </summary>
	public class LoginsDisabledException : VistALinkFaultException
	{
		/// <summary>
		/// Constructs the exception from the fault received.
		/// </summary>
		/// <param name="faultInfo"><c>FaultInfo</c> object describing the fault; may be null.</param>
		public LoginsDisabledException(FaultInfo faultInfo)
			: base(faultInfo)
		{
		}

		/// <summary>
		/// The server accepts no more work on this connection.
		/// </summary>
		public override bool IsFatal
		{
			get
			{
				return true;
			}
		}
	}
}
