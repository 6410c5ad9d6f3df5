using System;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Exception used to represent a fault returned by an RPC.
	/// </summary>
	public class RpcFaultException : VistALinkFaultException
	{
		/// <summary>
		/// Constructs the exception from the fault received.
		/// </summary>
		/// <param name="faultInfo"><c>FaultInfo</c> object describing the fault; may be null.</param>
		public RpcFaultException(FaultInfo faultInfo)
			: base(faultInfo)
		{
		}
	}
}
