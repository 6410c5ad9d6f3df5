using System;

namespace renrelio.vbecs.ExceptionManagement
{
	/// <summary>
	/// A database query ran past its command timeout.
	/// </summary>
	[Serializable]
	public class SqlTimeoutException : BaseApplicationException
	{
		public SqlTimeoutException()
			: base("The database query timed out.")
		{
		}
	}
}
