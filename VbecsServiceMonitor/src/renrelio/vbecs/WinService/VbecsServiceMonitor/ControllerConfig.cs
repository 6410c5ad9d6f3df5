/*
 * Holds the settings for one monitored service, which TimedServiceController reads: the listener
 * address, port and type, the ping switch, the retry count and timer interval, a start timeout, a
 * connection string and the service name. The constants give lower-case key names for these
 * settings, but the class does not read them itself, so whoever creates it must fill the
 * properties. ToString formats every property for logging.
 */
namespace renrelio.vbecs.WinService.VbecsServiceMonitor
{
    using System;
    using System.Text;

    public sealed class ControllerConfig
    {
        #region Constants
        /// <summary>
        /// Lower-case key names: one for each property except ListenerType, plus MonitorService,
        /// which has no property; nothing in this class looks them up.
        /// </summary>
        public const string AllowPingKey = "allowping",
            ListenerIpAddressKey = "listeneripaddress",
            ListenerPortNumberKey = "listenerportnumber",
            MonitorIntervalKey = "monitorinterval",
            MonitorMaxRetriesKey = "monitormaxretries",
            MonitorService = "monitorservice",
            MonitorServiceStartTimeoutKey = "monitorservicestarttimeout",
            PrimaryDbConnectionStringKey = "primarydbconnectionstring",
            ServiceNameKey = "servicename";
        #endregion

        #region Fields
        private bool _allowPing;
        private int _listenerPortNumber, _monitorInterval, _monitorMaxRetries;
        private string _listenerIpAddress, _primaryDbConnectionString, _serviceName;
        private System.TimeSpan _monitorServiceStartTimeout;
        private ServiceListenerType _listenerType;
        #endregion


        #region Properties

        /// <summary>
        /// When false, TimedServiceController's timer still fires but runs no connection test.
        /// </summary>
        public bool AllowPing
        {
            get { return this._allowPing; }
            set { this._allowPing = value; }
        }

        public int ListenerPortNumber
        {
            get { return this._listenerPortNumber; }
            set { this._listenerPortNumber = value; }
        }

        public string ListenerIpAddress
        {
            get { return this._listenerIpAddress; }
            set { this._listenerIpAddress = value; }
        }

        /// <summary>
        /// Chooses the ping test: HL7 uses the framed text echo, and every other value uses the
        /// VistA RPC request.
        /// </summary>
        public ServiceListenerType ListenerType
        {
            get { return this._listenerType; }
            set { this._listenerType = value; }
        }

        /// <summary>
        /// Used directly as the timer interval in milliseconds, so 60000 gives one check per
        /// minute; System.Timers.Timer requires it to be greater than zero.
        /// </summary>
        public int MonitorInterval
        {
            get { return this._monitorInterval; }
            set { this._monitorInterval = value; }
        }

        /// <summary>
        /// Counts retries after the first attempt: 0 gives one attempt, and 3 gives up to four.
        /// </summary>
        public int MonitorMaxRetries
        {
            get { return this._monitorMaxRetries; }
            set { this._monitorMaxRetries = value; }
        }

        public System.TimeSpan MonitorServiceStartTimeout
        {
            get { return this._monitorServiceStartTimeout; }
            set { this._monitorServiceStartTimeout = value; }
        }

        public string PrimaryDbConnectionString
        {
            get { return this._primaryDbConnectionString; }
            set { this._primaryDbConnectionString = value; }
        }

        public string ServiceName
        {
            get { return this._serviceName; }
            set { this._serviceName = value; }
        }
        #endregion

        #region public enum ServiceListenerType
        /// <summary>
        /// The explicit values start at 1, so a new ControllerConfig has ListenerType 0, which
        /// matches no member and is handled by the controller as a VistA ping.
        /// </summary>
        public enum ServiceListenerType
        {
            HL7 = 1,
            VistA = 2,
            Other = 3
        }
        #endregion

        #region Constructors

        public ControllerConfig()
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Writes a leading newline and then one "Name: value" line per property, for example
        /// "\nAllowPing: True\nListenerIpAddress: ...".
        /// </summary>
        public override string ToString()
        {
            StringBuilder strBldr = new StringBuilder("\n");
            strBldr.Append("AllowPing: ").Append(this.AllowPing).Append("\n");
            strBldr.Append("ListenerIpAddress: ").Append(this.ListenerIpAddress).Append("\n");
            strBldr.Append("ListenerPortNumber: ").Append(this.ListenerPortNumber).Append("\n");
            strBldr.Append("ListenerType: ").Append(this.ListenerType).Append("\n");
            strBldr.Append("MonitorInterval: ").Append(this.MonitorInterval).Append("\n");
            strBldr.Append("MonitorMaxRetries: ").Append(this.MonitorMaxRetries).Append("\n");
            strBldr.Append("MonitorServiceStartTimeout: ").Append(this.MonitorServiceStartTimeout).Append("\n");
            strBldr.Append("PrimaryDbConnectionString: ").Append(this.PrimaryDbConnectionString).Append("\n");
            strBldr.Append("ServiceName: ").Append(this.ServiceName).Append("\n");

            return strBldr.ToString();
        }

        #endregion
    }
}
