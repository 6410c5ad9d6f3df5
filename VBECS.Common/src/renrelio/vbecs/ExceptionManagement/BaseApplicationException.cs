/*
 * Common base of RowVersionException, SqlConnectionException and SqlTimeoutException; each
 * constructor passes its arguments unchanged to ApplicationException.
 */
using System;

namespace renrelio.vbecs.ExceptionManagement
{
	/// <summary>
	/// Base of the application's own exceptions.
	/// </summary>
	[Serializable]
	public class BaseApplicationException : ApplicationException
	{
		public BaseApplicationException()
		{
		}

		public BaseApplicationException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// The inner exception stays reachable through InnerException, which IsDbConnectivityError
		/// walks when it looks for a connection error.
		/// </summary>
		public BaseApplicationException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
