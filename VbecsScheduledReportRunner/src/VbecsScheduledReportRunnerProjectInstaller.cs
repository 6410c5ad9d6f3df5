using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.ServiceProcess;
using System.Reflection;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace renrelio.vbecs.reports
{
    /// <summary>
    /// Lets InstallUtil find and run this installer.
    /// </summary>
    [RunInstaller(true)]
    public class VbecsScheduledReportRunnerProjectInstaller : System.Configuration.Install.Installer
    {
        private ServiceInstaller VbecsReportSchedulerInstaller;
        private ServiceProcessInstaller VbecsReportScheduledServiceProcessInstaller;
        private Container components = null;

        #region Constructors
        /// <summary>
        /// The account and service name set here are defaults. OnBeforeInstall replaces them with
        /// values from the install context.
        /// </summary>
        public VbecsScheduledReportRunnerProjectInstaller() {
            VbecsReportSchedulerInstaller = new ServiceInstaller();
            VbecsReportScheduledServiceProcessInstaller = new ServiceProcessInstaller();

            //Default to the local system account; the actual account is chosen during installation
            VbecsReportScheduledServiceProcessInstaller.Account = ServiceAccount.LocalSystem;

            //Start the service automatically
            VbecsReportSchedulerInstaller.StartType = ServiceStartMode.Automatic;
            // Must match ServiceName in the runner's InitializeComponent when no serviceName
            // parameter is given.
            VbecsReportSchedulerInstaller.ServiceName = "VBECS Scheduled Report Runner";

            //Add the required installers so they will be copied over to the installer projects
            this.Installers.Add(VbecsReportSchedulerInstaller);
            this.Installers.Add(VbecsReportScheduledServiceProcessInstaller);
        }
        #endregion

        #region Overridden methods

        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Protected methods

        #endregion

        #region Public Methods
        /// <summary>
        /// Returns "" when the key is missing. Parameters yields null for an absent key, so
        /// ToString throws, and the catch swallows it.
        /// </summary>
        public String GetContextParameter(String key) {
            String sValue = "";
            try {
                sValue = this.Context.Parameters[key].ToString();
            } catch {
                sValue = "";
            }
            return sValue;
        }
        #endregion

        #region Installer Events

        /// <summary>
        /// These steps must run before base.Install, because ServiceInstaller and
        /// ServiceProcessInstaller read the name and account at install time. The name is also
        /// saved to the config file so uninstall can find the same service.
        /// </summary>
        protected override void OnBeforeInstall(IDictionary savedState) {
            //Incoming object (IDictionary) allows the user to store state information that can be passed to 
            //other state event handlers on the Installer.

            base.OnBeforeInstall(savedState);

            bool useUsernameArg = false;

            //Determine the connection parameters by looking at the context values
            if (GetContextParameter("serviceName") != "") VbecsReportSchedulerInstaller.ServiceName = GetContextParameter("serviceName");
            
            //Save the ServiceName  into current config file for future use.
            SetXmlConfigFileKeyValue("serviceName", VbecsReportSchedulerInstaller.ServiceName);

            //Build the connection string using the Context values.
            SetXmlConfigFileKeyValue("PrimaryDbConnectionString", "Connection Timeout=90;" +
                    "Data Source=" + GetContextParameter("server") + ";Initial " +
                    "Catalog=" + GetContextParameter("database") + ";" +
                    "persist security info=False;packet size=8192;integrated security=SSPI;" +
                    "Application Name=VBECS"
                    );
            //Choose the account the service runs under.
            //User accounts need the Username and Password to be set after this point.
            switch (GetContextParameter("account")) {
                case "user":
                    VbecsReportScheduledServiceProcessInstaller.Account = ServiceAccount.User;
                    useUsernameArg = true;
                    break;
                case "localservice":
                    VbecsReportScheduledServiceProcessInstaller.Account = ServiceAccount.LocalService;
                    break;
                case "localsystem":
                    VbecsReportScheduledServiceProcessInstaller.Account = ServiceAccount.LocalSystem;
                    break;
                case "networkservice":
                    VbecsReportScheduledServiceProcessInstaller.Account = ServiceAccount.NetworkService;
                    break;
                // Any unknown or empty account value falls back to a user account, which needs the
                // nameuser and password parameters.
                default:
                    VbecsReportScheduledServiceProcessInstaller.Account = ServiceAccount.User;
                    useUsernameArg = true;
                    break;
            }

            // The username and password are set only for a user account. Missing parameters become
            // "".
            if (useUsernameArg) {
                VbecsReportScheduledServiceProcessInstaller.Username = GetContextParameter("nameuser");
                VbecsReportScheduledServiceProcessInstaller.Password = GetContextParameter("password");
            }

        }

        /// <summary>
        /// base.Install must run first, because it creates the service's registry key under
        /// HKLM\System\CurrentControlSet\Services that the rest of this method edits.
        /// </summary>
        public override void Install(IDictionary stateServer) {
            base.Install(stateServer);

            //Add Description
            RegistryKey systemKey = Registry.LocalMachine.OpenSubKey("System");
            RegistryKey currentControlSetKey = systemKey.OpenSubKey("CurrentControlSet");
            RegistryKey servicesKey = currentControlSetKey.OpenSubKey("Services");
            // Opened writable. OpenSubKey returns null if no key has this name.
            RegistryKey myServiceKey = servicesKey.OpenSubKey(VbecsReportSchedulerInstaller.ServiceName, true);
            myServiceKey.SetValue("Description", "Searches for scheduled VBECS reports and sends them to the printer");
            
            //Add Service Process command line arguments
            Console.WriteLine("ImagePath: " + myServiceKey.GetValue("ImagePath"));
            string v = (string)myServiceKey.GetValue("ImagePath");
            // The service name is appended with no space after -s. For example, ImagePath
            // "C:\svc\runner.exe" and name "Reports" give "C:\svc\runner.exe -sReports".
            v = v + " -s" + VbecsReportSchedulerInstaller.ServiceName;
            myServiceKey.SetValue("ImagePath", v);

            //create child branch key for the parameters
            RegistryKey driversKey = myServiceKey.CreateSubKey("Parameters");
            // Creates an empty Parameters key, which Uninstall deletes.
            driversKey.Close();         
            
            //Close Keys
            myServiceKey.Close();
            servicesKey.Close();
            currentControlSetKey.Close();
            systemKey.Close();
        }

        #region OnBeforeUninstall

        /// <summary>
        /// Read the service name to be uninstalled.
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnBeforeUninstall(IDictionary savedState) {
            base.OnBeforeUninstall(savedState);
            // The service name comes from the config file written during install, so the right
            // service is removed even if no serviceName parameter is passed at uninstall.
            VbecsReportSchedulerInstaller.ServiceName = GetXmlConfigFileKeyValue("serviceName");
        }

        public override void Uninstall(IDictionary stateServer) {
            base.Uninstall(stateServer);

            RegistryKey systemKey = Registry.LocalMachine.OpenSubKey("System");
            RegistryKey currentControlSetKey = systemKey.OpenSubKey("CurrentControlSet");
            RegistryKey servicesKey = currentControlSetKey.OpenSubKey("Services");
            // Uses the name saved at install, not the current installer property.
            RegistryKey myServiceKey = servicesKey.OpenSubKey(GetXmlConfigFileKeyValue("serviceName"), true);

            if (myServiceKey != null) myServiceKey.DeleteSubKeyTree("Parameters");

            if (myServiceKey != null) myServiceKey.Close();
            servicesKey.Close();
            currentControlSetKey.Close();
            systemKey.Close();
        }
        #endregion

        #region Methods
        /// <summary>
        /// sets the specified key and value of the output XML file
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        private static bool SetXmlConfigFileKeyValue(string keyName, string keyValue) {
            //Phase 0. Get and open the configuration file.
            FileInfo exeFile = new FileInfo(Assembly.GetExecutingAssembly().Location + ".config");
            // The config file sits beside the assembly, named after it. For example, runner.exe
            // has runner.exe.config.
            if (!exeFile.Exists) throw new InstallException("Missing config file");

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(exeFile.FullName);
            bool isSet = false;

            //Could not use SelectSingleChild, so just loop the subsections till the app settings is found and overwrite the values
            foreach (XmlNode child in doc["configuration"]["appSettings"]) {
                //We really don't care if its self closing or not, id rather not create such opportunities
                if (child.Name == "add" && child.Attributes.GetNamedItem("key").Value == keyName) {
                    // Every matching add entry is overwritten. If none matches, no entry is
                    // created and the method returns false.
                    child.Attributes.GetNamedItem("value").Value = keyValue;
                    isSet = true;
                }
            }
            // The file is saved even when nothing matched.
            doc.Save(exeFile.FullName);
            return isSet;
        }
        /// <summary>
        /// Read the same configuration file and return the string parameter value.
        /// </summary>
        /// <param name="keyName"></param>
        /// <returns></returns>
        public static string GetXmlConfigFileKeyValue(string keyName) {
            //Phase 0. Get and open the configuration file.
            FileInfo exeFile = new FileInfo(Assembly.GetExecutingAssembly().Location + ".config");
            if (!exeFile.Exists) throw new InstallException("Missing config file");

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(exeFile.FullName);
            string isSet = null;

            //Could not use SelectSingleChild, so just loop the subsections till the app settings is found and read the value
            foreach (XmlNode child in doc["configuration"]["appSettings"]) {
                //We really don't care if its self closing or not, id rather not create such opportunities
                if (child.Name == "add" && child.Attributes.GetNamedItem("key").Value == keyName) {
                    // If the key appears more than once, the last value wins. Null is returned
                    // when it is absent.
                    isSet = child.Attributes.GetNamedItem("value").Value;
                }
            }
            return isSet;
        }
    }
    #endregion

    #endregion
}
