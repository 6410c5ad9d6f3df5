/*
 * Checks that a logger from the log manager's locator writes through log4net. A memory appender is
 * installed with the basic configurator and one error is logged, and the single captured event
 * must carry the requesting type's full name and the message.
 */
using log4net.Appender;
using log4net.Config;
using NUnit.Framework;
using renrelio.vbecs.Common.Log;

namespace renrelio.vbecs.Common.Tests
{
	[TestFixture]
	public class LogManagerTest
	{
		[Test]
		public void LoggerFromTheLocatorWritesThroughLog4Net()
		{
			MemoryAppender appender = new MemoryAppender();
			BasicConfigurator.Configure(appender);

			ILogger logger = LogManager.Instance().LoggerLocator.GetLogger(typeof(LogManagerTest));
			logger.Error("database unreachable");

			log4net.Core.LoggingEvent[] events = appender.GetEvents();
			Assert.AreEqual(1, events.Length);
			Assert.AreEqual(typeof(LogManagerTest).FullName, events[0].LoggerName);
			Assert.AreEqual("database unreachable", events[0].RenderedMessage);
		}
	}
}
