/*
 * Declares logging at five levels, Debug to Fatal, each with a write method and a check of whether
 * it is on; only Error also takes an exception.
 */
using System;

namespace renrelio.vbecs.Common.Log
{
	/// <summary>
	/// A named logger.
	/// </summary>
	public interface ILogger
	{
		void Debug(object message);
		bool IsDebugEnabled { get; }
		void Info(object message);
		bool IsInfoEnabled { get; }
		void Warn(object message);
		bool IsWarnEnabled { get; }
		void Error(object message);
		void Error(object message, Exception ex);
		bool IsErrorEnabled { get; }
		void Fatal(object message);
		bool IsFatalEnabled { get; }
	}
}
