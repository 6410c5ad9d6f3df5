using System;
using renrelio.vbecs.ExceptionManagement;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Failure in the data access layer; the database's own exception, where there is one, is
	/// kept as the inner exception.
	/// </summary>
	[Serializable]
	public class DataAccessLayerException : BaseApplicationException
	{
		public DataAccessLayerException()
		{
		}

		public DataAccessLayerException(string message)
			: base(message)
		{
		}

		public DataAccessLayerException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
