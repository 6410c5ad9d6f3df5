using System.ComponentModel;
using System.Configuration;
using System.ServiceProcess;
using renrelio.vbecs.DAL.VistALink.Listener.Core;

namespace VistALink.Listener.WinService
{
    /// <summary>
    /// This is the service (win 32) that runs the VistALink RPC XML Listener process
    ///
    /// To install this service: VistALink.Listener.WinService.exe
    /// </summary>
    public class VistALinkXmlRpcService : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private readonly Container components = null;

        /// <summary>
        /// This is null whenever no listener is running. OnStart and OnStop use that to tell
        /// whether one exists.
        /// </summary>
        private SimpleListener _vistALinkServer;

        /// <summary>
        /// Reads appSettings from the executable's config file, the same file the installer writes.
        /// </summary>
        private AppSettingsReader configurationAppSettings = new AppSettingsReader();

        public VistALinkXmlRpcService()
        {
            // The service name comes from the installer-written serviceName key. AppSettingsReader
            // throws if that key is missing.
            InitializeComponent();
        }

        /// <summary>
        /// The main entry point for the process.
        /// </summary>
        private static void Main()
        {
            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[] {new VistALinkXmlRpcService()};

            Run(ServicesToRun);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ServiceName = (string) configurationAppSettings.GetValue("serviceName", typeof (string));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Starts the listener for communication to / from the VistALink client
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {

            // Stop any existing listener before starting a new one
            if (_vistALinkServer != null) _vistALinkServer.Stop();
            // A new listener is created on every start rather than restarting the previous one.
            _vistALinkServer = new SimpleListener();
            _vistALinkServer.Start();

        }

        /// <summary>
        /// Stops the running listener, if any
        /// </summary>
        protected override void OnStop()
        {
            if (_vistALinkServer == null) return;
            _vistALinkServer.Stop();
            // Clearing the field lets a later OnStart see that nothing is running.
            _vistALinkServer = null;

        }
    }
}
