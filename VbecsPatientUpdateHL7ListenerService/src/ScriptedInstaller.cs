using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.ServiceProcess;
using System.Xml;
using Microsoft.Win32;
namespace renrelio.vbecs.DAL.HL7.Listener.WinService.PatientUpdate {

    /// <summary>
    /// Installer run by the install tool. The service name it chooses is saved in the exe's .config
    /// file so that the service and the uninstall step can read it back later.
    /// </summary>
    [RunInstaller(true)]
    public class ScriptedInstaller: Installer {

        private ServiceInstaller serviceInstaller;
        private ServiceProcessInstaller processInstaller;

        public ScriptedInstaller() {
            processInstaller = new ServiceProcessInstaller();
            serviceInstaller = new ServiceInstaller();

            // Set the privileges
            processInstaller.Account = ServiceAccount.LocalSystem;
            // The service is registered as disabled and will not start until its start type is
            // changed.
            serviceInstaller.StartType = ServiceStartMode.Disabled;

            //must be the same as what was set in Program's constructor
            serviceInstaller.ServiceName = "VbecsHL7Listener";

            // Both installers read these settings only when they run, so OnBeforeInstall can still
            // replace the name and account set here.
            this.Installers.Add(serviceInstaller);
            this.Installers.Add(processInstaller);
        }

        /// <summary>
        /// Returns "" when the key was not passed. The missing entry comes back as null, ToString
        /// then throws, and the catch turns that into "".
        /// </summary>
        public string GetContextParameter(string key) {
            string sRet = "";
            try {
                sRet = Context.Parameters[key].ToString();
            }
            catch { sRet = ""; }
            return sRet;
        }

        protected override void OnBeforeInstall(IDictionary savedState) {
            base.OnBeforeInstall(savedState);

            // customize the service name
            // which account will the service run under?

            bool customAccount = false;

            String windowsServiceName = this.GetContextParameter("serviceName");

            // With no serviceName, the name is built from server and database. For example, server
            // "S1" and database "DB" give "VBECS Patient Update HL7 Listener S1_DB". This lets one
            // machine host one service per database.
            if (windowsServiceName == "") {
                windowsServiceName = "VBECS Patient Update HL7 Listener " + this.GetContextParameter("server") + "_" + this.GetContextParameter("database");
            }

            // the service name value must be the same value as set in the class constructor!!
            serviceInstaller.ServiceName = windowsServiceName;

            // update the associated .config file with new service name
            SetXmlConfigFileKeyValue("serviceName", serviceInstaller.ServiceName);

            // update the associated .config file with the new database connection string
            SetXmlConfigFileKeyValue("PrimaryDbConnectionString", "Connection Timeout=90;Data Source=" + this.GetContextParameter("server") + ";Initial Catalog=" + this.GetContextParameter("database") + ";persist security info=False;packet size=8192;integrated security=SSPI;Application Name=VBECS");

            string serviceAccount = this.GetContextParameter("account");

            // An empty account value means "user", and so does any value the switch does not
            // recognise. Both cases take the username and password parameters.
            if (serviceAccount.Length == 0)
                serviceAccount = "user";

            switch (serviceAccount) {
                case "user":
                    processInstaller.Account = ServiceAccount.User;
                    customAccount = true;
                    break;

                case "localservice":
                    processInstaller.Account = ServiceAccount.LocalService;
                    break;

                case "localsystem":
                    processInstaller.Account = ServiceAccount.LocalSystem;
                    break;

                case "networkservice":
                    processInstaller.Account = ServiceAccount.NetworkService;
                    break;

                default:
                    processInstaller.Account = ServiceAccount.User;
                    customAccount = true;
                    break;
            }

            if (customAccount) {
                processInstaller.Username = this.GetContextParameter("username");
                processInstaller.Password = this.GetContextParameter("password");
            }
        }

        /// <summary>
        /// base.Install has to run first because it creates the service's key under Services, which
        /// this method then opens.
        /// </summary>
        public override void Install(System.Collections.IDictionary stateServer) {
            base.Install(stateServer);

            //
            // Add a description for the service in the registry.
            // Setup the Parameters key value 
            //

            RegistryKey skey, skey2, rkey, key;

            skey = Registry.LocalMachine.OpenSubKey("System");
            skey2 = skey.OpenSubKey("CurrentControlSet");
            rkey = skey2.OpenSubKey("Services");

            key = rkey.OpenSubKey(this.serviceInstaller.ServiceName, true);

            key.SetValue("Description", "Receives incoming HL7 messages for VBECS.");

            Console.WriteLine("ImagePath: " + key.GetValue("ImagePath"));

            RegistryKey parametersKey;

            String currentValue = (String) key.GetValue("ImagePath");
            // The service name is appended straight after -s with no space. For example, an
            // ImagePath of svc.exe becomes "svc.exe -sVBECS Patient Update HL7 Listener S1_DB".
            currentValue += " -s" + this.serviceInstaller.ServiceName;
            key.SetValue("ImagePath", currentValue);

            parametersKey = key.CreateSubKey("Parameters");
            parametersKey.Close();

            key.Close();
            rkey.Close();
            skey2.Close();
            skey.Close();
        }

        /// <summary>
        /// Uninstall gets no install-time parameters, so the name is read back from the .config
        /// file.
        /// </summary>
        protected override void OnBeforeUninstall(System.Collections.IDictionary savedState) {
            base.OnBeforeUninstall(savedState);

            // how will Uninstall know the service name unless it is stored in the XML config file
            serviceInstaller.ServiceName = GetXmlConfigFileKeyValue("serviceName");
        }

        public override void Uninstall(System.Collections.IDictionary stateServer) {
            //
            // Override mehtod implemented for Backout Process
            //

            base.Uninstall(stateServer);

            //
            //  remove additional Registry Entries
            //

            RegistryKey skey, skey2, rkey, key;

            skey = Registry.LocalMachine.OpenSubKey("System");
            skey2 = skey.OpenSubKey("CurrentControlSet");
            rkey = skey2.OpenSubKey("Services");

            key = rkey.OpenSubKey(GetXmlConfigFileKeyValue("serviceName"), true);

            if (key != null) {
                key.DeleteSubKeyTree("Parameters");

                key.Close();
            }
            rkey.Close();
            skey2.Close();
            skey.Close();
        }

        /// <summary>
        /// Updates every matching add element under appSettings. The file is saved even when no key
        /// matched, and the return value is false in that case.
        /// </summary>
        private static bool SetXmlConfigFileKeyValue(string keyName, string keyValue) {
            // this assumes that the program assembly name and its config file name
            // are the same with a .Config file extension.
            FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location + ".config");

            if (!fi.Exists)
                throw new InstallException("Missing config file");

            XmlDocument xml = new XmlDocument();
            xml.Load(fi.FullName);

            bool keyFound = false;

            foreach (XmlNode xn in ((XmlNode) ((XmlNode) xml["configuration"])["appSettings"])) {
                if (xn.Name == "add")
                    if (xn.Attributes.GetNamedItem("key").Value == keyName) {
                        xn.Attributes.GetNamedItem("value").Value = keyValue;
                        keyFound = true;
                    }
            }

            // save the config file.
            xml.Save(fi.FullName);
            return keyFound;
        }

        /// <summary>
        /// If several add elements match, the last one wins. Returns null when the key is absent.
        /// </summary>
        public static string GetXmlConfigFileKeyValue(string keyName) {
            // this assumes that the program assembly name and its config file name
            // are the same with a .Config file extension.
            FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location + ".config");

            if (!fi.Exists)
                throw new InstallException("Missing config file");

            // read the xml config file
            XmlDocument xml = new XmlDocument();
            xml.Load(fi.FullName);

            String keyValue = null;

            foreach (XmlNode xn in ((XmlNode) ((XmlNode) xml["configuration"])["appSettings"])) {
                if (xn.Name == "add")
                    if (xn.Attributes.GetNamedItem("key").Value == keyName) {
                        keyValue = xn.Attributes.GetNamedItem("value").Value;
                    }
            }

            return keyValue;
        }


    }
}
