/*
 * Periodically tests one listener and reports failures. The constructor creates an event log
 * source named after the service and starts a timer. On each tick where pinging is allowed, it
 * opens a connection and runs the HL7 or VistA ping up to MonitorMaxRetries + 1 times. Notes and
 * exceptions go to the Application event log. A final failure can send a warning email, limited to
 * a configured number per hour. The timer is switched off while a tick runs and switched back on
 * afterwards.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Timers;
using System.Configuration;
using renrelio.vbecs.WinService.VbecsServiceMonitor;

namespace renrelio.vbecs.WinService.VbecsServiceMonitor
{
    public sealed class TimedServiceController
    {
        #region Fields



        #region Private Static
        //-----------------------------------
        // Private Static
        //-----------------------------------
        private static bool _emailNotificationRequested = Convert.ToBoolean(ConfigurationSettings.AppSettings["EmailNotificationRequested"]);
        
        /// <summary>
        /// Maximum number of warning emails per hour; a value of 0 makes the interval in
        /// SendServiceEmail infinite, so AddMinutes throws and the error is logged instead of an
        /// email being sent.
        /// </summary>
        private static int _emailFrequencyServiceWarning = Convert.ToInt32(ConfigurationSettings.AppSettings["EmailFrequencyServiceWarning"]);

        private static double _minutesInHour = 60;

        /// <summary>
        /// Set in the static constructor; MachineName is one of the settings the installer writes
        /// into the config file.
        /// </summary>
        private static string _errorMessageBase, _machineName;

        #endregion

        #region Private Instance
        //-----------------------------------
        // Private Instance
        //-----------------------------------
        private DateTime _serviceEmailSentDateTime;

        /// <summary>
        /// Supplies the listener address, type, interval, retry count and service name used on
        /// every tick.
        /// </summary>
        private ControllerConfig _controllerConfig;

        private EventLog _eventLog;
        private System.Timers.Timer _serviceTimer;


        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the prefix for every error entry, naming the configured machine.
        /// </summary>
        static TimedServiceController()
        {
            _machineName = Convert.ToString(ConfigurationSettings.AppSettings["MachineName"]);
            _errorMessageBase = "Exception encountered for service on computer: " + _machineName + ".\nDetails:\n\n";
           
        }

        /// <summary>
        /// A null config leaves every field unset and starts no timer, so the instance does
        /// nothing.
        /// </summary>
        public TimedServiceController(ControllerConfig controllerConfig)
        {
            if (controllerConfig != null)
            {
                _controllerConfig = controllerConfig;
                string evSource = "VbecsServiceMonitor.TestServiceController: " + _controllerConfig.ServiceName;
                _eventLog = new EventLog();
                // Creating an event source needs administrative rights, and it is done only when
                // the source does not exist yet.
                if (!EventLog.SourceExists(evSource))
                {
                    EventLog.CreateEventSource(evSource, "Application");
                }

                _eventLog.Source = evSource;
                _eventLog.Log = "Application";

                _serviceTimer = new System.Timers.Timer();
                // The first check runs one interval after construction, not at once.
                _serviceTimer.Interval = _controllerConfig.MonitorInterval;
                _serviceTimer.Elapsed += new System.Timers.ElapsedEventHandler(ServiceTimerElapsed);
                _serviceTimer.Enabled = true;
                // MinValue means no email has been sent yet, which lets the first warning through
                // at once.
                _serviceEmailSentDateTime = DateTime.MinValue;
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Turns the timer off before testing, so a long test with retries does not start another
        /// tick, and turns it back on in finally even if the test throws.
        /// </summary>
        private void ServiceTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            StringBuilder ex = new StringBuilder(string.Empty);
            _serviceTimer.Enabled = false;

            try
            {
                if (_controllerConfig.AllowPing)
                {
                    HandleServiceWithConnectionTest();
                }
            }
            finally
            {
                // Reset to active state:
                if (!_serviceTimer.Enabled)
                    _serviceTimer.Enabled = true;
            }
        }

        #endregion



        /// <summary>
        /// Each attempt opens a fresh connection and pings, and an exception in an attempt is
        /// logged as an error and counts as a failure. With MonitorMaxRetries = 2 there are up to
        /// three attempts, with "Number of failed attempts = 1" and then "= 2" logged before the
        /// second and third.
        /// </summary>
        private void HandleServiceWithConnectionTest()
        {
            #region Ping test

            StringBuilder log = new StringBuilder(string.Empty);
            bool foundText = false;

            using (NetworkHelper.ListenerConnection listenerConnection = new NetworkHelper.ListenerConnection())
            {
                try
                {
                    for (int i = 0; i <= _controllerConfig.MonitorMaxRetries; i++)
                    {
                        if (i > 0)
                        {
                            log.Append(DateTime.UtcNow.ToLongTimeString() + ": Restarting service.  Number of failed attempts = " + i);
                            log.Append("\n");
                        }

                        try
                        {
                            listenerConnection.RegisterConnection(IPAddress.Parse(_controllerConfig.ListenerIpAddress), _controllerConfig.ListenerPortNumber);

                            foundText = (_controllerConfig.ListenerType.Equals(ControllerConfig.ServiceListenerType.HL7))
                                            ? listenerConnection.PingHL7Listener()
                                            : listenerConnection.PingVistAListener();
                        }
                        catch (Exception e)
                        {
                            _eventLog.WriteEntry(_errorMessageBase + e.ToString(), EventLogEntryType.Error);
                        }

                        // leave if foundText
                        if (foundText) break;
                    }

                    if (!foundText)
                    {
                        string tText
                            = "Unable to ping service after " + _controllerConfig.MonitorMaxRetries + " attempts.";

                        // Append text
                        log.Append(tText);
                        log.Append("\n");

                        // email.
                        if (_emailNotificationRequested)
                        {
                            // SendServiceEmail applies the hourly limit.
                            SendServiceEmail(tText);
                        }
                    }
                }
                catch (Exception e)
                {
                    _eventLog.WriteEntry(_errorMessageBase + e.ToString(), EventLogEntryType.Error);
                }
                finally
                {
                    // Each ping has already disconnected; this call marks the connection disposed,
                    // so the using block's own Dispose does nothing more.
                    listenerConnection.Dispose();
                    if (log != null && log.Length > 0)
                    {
                        // All attempt and failure notes go out together as one Information entry.
                        _eventLog.WriteEntry(log.ToString(), EventLogEntryType.Information);
                    }
                }
            }
            #endregion
        }



        /// <summary>
        /// The next allowed send time is the last send time plus 60 / EmailFrequencyServiceWarning
        /// minutes: with a setting of 4, an email at 10:00 holds back further emails until 10:15.
        /// </summary>
        private void SendServiceEmail(string warning)
        {
            // throttles email flow to at most EmailFrequencyServiceWarning messages per hour
            try
            {
                // _minutesInHour is a double, so the division keeps fractions; a setting of 7
                // gives about 8.57 minutes.
                DateTime allowedEmailDateTime = _serviceEmailSentDateTime.AddMinutes(_minutesInHour / _emailFrequencyServiceWarning);
                int compared = DateTime.Compare(DateTime.UtcNow, allowedEmailDateTime);

                if (_emailNotificationRequested)
                {
                    // Both times are in UTC; a send time equal to the allowed time is already
                    // enough.
                    if (_serviceEmailSentDateTime.Equals(DateTime.MinValue) || compared == 0 || compared > 0)
                    {
                        NetworkHelper.Email.SendMessage("Warning for service: " + _controllerConfig.ServiceName + " on computer: " + _machineName, warning);
                        _serviceEmailSentDateTime = DateTime.UtcNow;
                    }
                }
            }
            catch (Exception e)
            {
                // Send failures, including the exception rethrown by Email.SendMessage, are logged
                // here rather than passed back to the ping loop.
                _eventLog.WriteEntry(_errorMessageBase + e.ToString(), EventLogEntryType.Error);
            }
        }
    }
}
