using System;

namespace renrelio.vbecs.ExceptionManagement
{
	/// <summary>
	/// The database server could not be reached or the connection was lost.
	/// </summary>
	[Serializable]
	public class SqlConnectionException : BaseApplicationException
	{
		public SqlConnectionException(string message)
			: base(message)
		{
		}
	}
}
