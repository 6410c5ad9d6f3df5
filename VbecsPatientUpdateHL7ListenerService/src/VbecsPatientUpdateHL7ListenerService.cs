using System.Security.Principal;
using System.Configuration.Install;
using System.ServiceProcess;
using Microsoft.Win32;
using System.ComponentModel;
using renrelio.vbecs.DAL.HL7.Listener.Core;

namespace renrelio.vbecs.DAL.HL7.Listener.WinService.PatientUpdate
{
    /// <summary>
    /// One process runs one instance of this service. Its name comes from the .config file, so it
    /// matches the name the installer registered.
    /// </summary>
    public class VbecsPatientUpdateHL7ListenerService : System.ServiceProcess.ServiceBase
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private PatientUpdateHL7Listener _patientUpdateListener;  
        private System.ComponentModel.Container components = null;  

        public VbecsPatientUpdateHL7ListenerService()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        // The main entry point for the process
        static void Main()
        {
            System.ServiceProcess.ServiceBase[] ServicesToRun;

            ServicesToRun = new System.ServiceProcess.ServiceBase[] { new VbecsPatientUpdateHL7ListenerService() };

            System.ServiceProcess.ServiceBase.Run(ServicesToRun);
        }


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ServiceName = ScriptedInstaller.GetXmlConfigFileKeyValue("serviceName");
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
				if(components != null)
					components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Set things in motion so your service can do its work.
        /// </summary>
        protected override void OnStart(string[] args)
        {

            // Any earlier listener is stopped before it is replaced, so two listeners never run
            // side by side.
            if (_patientUpdateListener != null) {
                _patientUpdateListener.StopListener();
            }

            _patientUpdateListener = new PatientUpdateHL7Listener();
            _patientUpdateListener.StartListener();
        }
 
        /// <summary>
        /// Stop this service.
        /// </summary>
        protected override void OnStop()
        {
            // If there is no listener, nothing is stopped. Setting the field to null afterwards
            // makes a repeated stop do nothing.
            if (_patientUpdateListener == null) {
                return;
            }

            _patientUpdateListener.StopListener();
            _patientUpdateListener = null;
        }
    }
}
