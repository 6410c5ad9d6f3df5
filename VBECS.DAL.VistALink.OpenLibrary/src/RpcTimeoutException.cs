using System;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Exception used to represent an RPC timeout.
	/// </summary>
	public class RpcTimeoutException : RpcFaultException
	{
		/// <summary>
		/// Constructs an RPC timeout exception.
		/// </summary>
		/// <param name="faultInfo"><c>FaultInfo</c> object that contains timeout-specific information.</param>
		public RpcTimeoutException(FaultInfo faultInfo)
			: base(faultInfo)
		{
		}
	}
}
