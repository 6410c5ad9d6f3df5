using System;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Exception that carries a fault message received from the remote server.
	/// </summary>
	public class VistALinkFaultException : VistALinkException
	{
		private readonly FaultInfo _faultInfo;

		/// <summary>
		/// Constructs the exception from the fault received.
		/// </summary>
		/// <param name="faultInfo"><c>FaultInfo</c> object describing the fault; may be null.</param>
		public VistALinkFaultException(FaultInfo faultInfo)
			: base(faultInfo == null ? SR.Exceptions.FaultExceptionNoFaultInfoAvailable() :
				SR.Exceptions.FaultExceptionFaultMessageReceived(faultInfo.FaultCode, faultInfo.FaultString))
		{
			_faultInfo = faultInfo;
		}

		/// <summary>
		/// The fault received; null when none was available.
		/// </summary>
		public FaultInfo FaultInfo
		{
			get
			{
				return _faultInfo;
			}
		}

		/// <summary>
		/// Tells whether the connection cannot be used after this fault.
		/// </summary>
		public virtual bool IsFatal
		{
			get
			{
				return false;
			}
		}
	}
}
