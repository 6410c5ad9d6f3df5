/*
 * Adapts a log4net ILog to the ILogger interface. Each method forwards directly to the log4net
 * logger chosen at construction, so level filtering and output are governed by log4net
 * configuration.
 */
using System;
using log4net;

namespace renrelio.vbecs.Common.Log
{
    public class Log4NetWrapper : ILogger
    {
        #region Fields

        private readonly ILog _logger;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// log4net names the logger after the type's full name, so category-based configuration
        /// applies per class.
        /// </summary>
        public Log4NetWrapper(Type type)
        {
            _logger = log4net.LogManager.GetLogger(type);
        }

        public Log4NetWrapper(string loggerName)
        {
            _logger = log4net.LogManager.GetLogger(loggerName);
        }

        #endregion

        #region Implemented Interfaces

        #region ILogger

        public void Debug(object message)
        {
            _logger.Debug(message);
        }

        /// <summary>
        /// Lets callers skip building costly messages when the level is disabled; the answer
        /// follows log4net's current configuration.
        /// </summary>
        public bool IsDebugEnabled
        {
            get
            {
                return _logger.IsDebugEnabled;
            }
        }

        public void Info(object message)
        {
            _logger.Info(message);
        }

        public bool IsInfoEnabled
        {
            get
            {
                return _logger.IsInfoEnabled;
            }
        }

        public void Warn(object message)
        {
            _logger.Warn(message);
        }

        public bool IsWarnEnabled
        {
            get
            {
                return _logger.IsWarnEnabled;
            }
        }

        public void Error(object message)
        {
            _logger.Error(message);
        }

        /// <summary>
        /// Passes the exception separately so log4net can render its stack trace alongside the
        /// message.
        /// </summary>
        public void Error(object message, Exception ex)
        {
            _logger.Error(message, ex);
        }

        public bool IsErrorEnabled
        {
            get
            {
                return _logger.IsErrorEnabled;
            }
        }

        public void Fatal(object message)
        {
            _logger.Fatal(message);
        }

        public bool IsFatalEnabled
        {
            get
            {
                return _logger.IsFatalEnabled;
            }
        }

        #endregion

        #endregion
    }
}
