/*
 * Adapts Prism's ILoggerFacade to log4net. The configuration file named in appSettings sits beside
 * the assembly and is watched, so edits to it take effect at runtime.
 */
using System;
using System.IO;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using log4net;
using log4net.Config;
using Prism.Logging;

namespace renrelio.vbecs.AdminApp
{
    public class Log4NetBasicLogger : ILoggerFacade
    {
        private readonly ILog _logger;

        public Log4NetBasicLogger()
        {
            // Set before configuring, so the log4net configuration can use these values as
            // properties. The dated variant appends "_" and the month-day-year of construction.
            log4net.GlobalContext.Properties["LogName"] = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
            log4net.GlobalContext.Properties["LogNameDated"] = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location) + DateTime.Now.ToString(@"_MM-dd-yyyy");

            var log4netConfig = new FileInfo(Path.Combine(Path.GetDirectoryName(typeof(Log4NetBasicLogger).Assembly.Location) ?? ".", ConfigurationManager.AppSettings.Get("log4net.Config")));
            XmlConfigurator.ConfigureAndWatch(log4netConfig);

            _logger = LogManager.GetLogger(typeof(Log4NetBasicLogger));
        }

        /// <summary>
        /// Priority is ignored, and each of the four Prism categories maps to one log4net level.
        /// </summary>
        public void Log(string message, Category category, Priority priority)
        {
            switch (category)
            {
                case Category.Debug:
                    _logger.Debug(message);
                    break;
                case Category.Warn:
                    _logger.Warn(message);
                    break;
                case Category.Exception:
                    _logger.Error(message);
                    break;
                case Category.Info:
                    _logger.Info(message);
                    break;
            }
        }
    }
}
