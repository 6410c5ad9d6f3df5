/*
 * Lets code holding an IBroker call the interactive connection check, forwarding to
 * IBrokerInteractive when the broker implements it.
 */
using System;
using System.Reflection;
using renrelio.vbecs.Common.Interfaces;
using renrelio.vbecs.Common.Log;

namespace renrelio.vbecs.Common.Extensions
{
    public static class BrokerExtensionMethods
    {
        /// <summary>
        /// Created once when the class is first used, through the LogManager singleton.
        /// </summary>
        private static readonly ILogger _logger =
            LogManager.Instance().LoggerLocator.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Public Methods and Operators

        public static bool EnsureConnectionIsAvailableInteractive(this IBroker broker, Action<Exception> exceptionCallback = null)
        {
            var brokerInteractive = broker as IBrokerInteractive;
            // A null broker, or one that lacks IBrokerInteractive, falls through, is logged as an
            // error and raises ArgumentException.
            if (brokerInteractive != null)
            {
                return brokerInteractive.EnsureConnectionIsAvailableInteractive(exceptionCallback);
            }

            _logger.Error("EnsureConnectionIsAvailableInteractive extension methond can be applied only to IBrokerInteractive");
            throw new ArgumentException("EnsureConnectionIsAvailableInteractive extension methond can be applied only to IBrokerInteractive");
        }

        #endregion
    }
}
