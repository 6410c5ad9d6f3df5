using System;
using renrelio.vbecs.Common.Log;

namespace renrelio.vbecs.ExceptionManagement
{
	/// <summary>
	/// Records exceptions in the application log.
	/// </summary>
	public sealed class ExceptionManager
	{
		private ExceptionManager()
		{
		}

		/// <summary>
		/// Writes the exception, with its stack trace, to the log as an error.
		/// </summary>
		public static void Publish(Exception exception)
		{
			if (exception == null)
			{
				throw new ArgumentNullException("exception");
			}

			LogManager.Instance().LoggerLocator.GetLogger(typeof(ExceptionManager)).Error(exception.Message, exception);
		}
	}
}
