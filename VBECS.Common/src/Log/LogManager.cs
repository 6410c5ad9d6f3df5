/*
 * Lazily created singleton that supplies the logger locator; the private constructor fixes the
 * locator to Log4NetLoggerLocator.
 */
namespace renrelio.vbecs.Common.Log
{
    public class LogManager
    {
        #region Instance Accessor

        private LogManager()
        {
            LoggerLocator = new Log4NetLoggerLocator();
        }

        private static volatile LogManager _internalInstance;
        private static readonly object LocatorLock = new object();

        /// <summary>
        /// Double-checked locking. The unlocked test avoids the lock once the instance exists, and
        /// the second test stops two racing threads from both constructing one. Volatile makes the
        /// finished instance visible to other threads.
        /// </summary>
        public static LogManager Instance()
        {
            if (_internalInstance == null)
            {
                lock (LocatorLock)
                {
                    if (_internalInstance == null)
                    {
                        _internalInstance = new LogManager();
                    }
                }
            }

            return _internalInstance;
        }

        #endregion

        #region Public Properties

        public ILoggerLocator LoggerLocator { get; private set; }

        #endregion
    }
}
