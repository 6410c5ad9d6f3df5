/*
 * Hands out log4net-backed loggers by type or by name; each call wraps a new Log4NetWrapper
 * instance.
 */
using System;

namespace renrelio.vbecs.Common.Log
{
    public class Log4NetLoggerLocator : ILoggerLocator
    {
        #region Public Methods and Operators

        public ILogger GetLogger(Type type)
        {
            return new Log4NetWrapper(type);
        }

        public ILogger GetLogger(string loggerName)
        {
            return new Log4NetWrapper(loggerName);
        }

        #endregion
    }
}
