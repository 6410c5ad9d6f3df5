using System;

namespace renrelio.vbecs.Common.Log
{
	/// <summary>
	/// Hands out loggers by type or by name.
	/// </summary>
	public interface ILoggerLocator
	{
		ILogger GetLogger(Type type);
		ILogger GetLogger(string loggerName);
	}
}
