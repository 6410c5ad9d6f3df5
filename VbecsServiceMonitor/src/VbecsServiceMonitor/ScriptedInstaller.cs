/*
 * Installs and removes the Windows service when run through the .NET installer framework. The
 * constructor registers a service installer and a process installer. OnBeforeInstall reads context
 * parameters to choose the service name and account, and writes the name, host and other settings
 * into the assembly's .config appSettings. Install then edits the service's registry key, which
 * the base installer has just created. On uninstall, the service name is read back from that same
 * .config file, so the installed and removed service keys match. Both config helpers throw
 * InstallException when the .config file is missing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Net;
using System.Reflection;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Xml;

namespace VbecsServiceMonitor
{
    /// <summary>
    /// Creates the service and project installers.
    /// </summary>
    [RunInstaller(true)]
    public class ScriptedInstaller : Installer
    {
        /// <summary>
        /// Both installers are created once in the constructor and reconfigured by OnBeforeInstall
        /// or OnBeforeUninstall before the base class acts on them.
        /// </summary>
        private ServiceInstaller serviceInstaller;
        private ServiceProcessInstaller processInstaller;

        public ScriptedInstaller()
        {
            processInstaller = new ServiceProcessInstaller();
            serviceInstaller = new ServiceInstaller();

            // Run under the system account by default.
            processInstaller.Account = ServiceAccount.LocalSystem;

            // Start the service automatically.
            serviceInstaller.StartType = ServiceStartMode.Automatic;

            // This name is overwritten before any install or uninstall runs: OnBeforeInstall uses
            // the serviceName parameter or its own default, and OnBeforeUninstall uses the name
            // saved in the config file.
            serviceInstaller.ServiceName = "VbecsServiceMonitor";

            // Adding both to Installers lets the base Install and Uninstall calls register and
            // remove the service entry.
            Installers.Add(serviceInstaller);
            Installers.Add(processInstaller);
        }

        /// <summary>
        /// A missing key makes Parameters[key] null, and the catch turns the resulting exception
        /// into an empty string, so callers test for "" rather than null.
        /// </summary>
        public string GetContextParameter(string key)
        {
            string sValue = "";
            try
            {
                sValue = Context.Parameters[key].ToString();
            }
            catch
            {
                sValue = "";
            }
            return sValue;
        }

        /// <summary>
        /// Runs before the base install registers the service, so the name and account set here are
        /// the ones the service is created with.
        /// </summary>
        protected override void OnBeforeInstall(IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);
            bool userInfoRequired = false;
            string serviceName = GetContextParameter("serviceName");

            // Just in case, a default service name is provided.
            if (serviceName == "") serviceName = "VBECS Service Monitor";
            serviceInstaller.ServiceName = serviceName;

            // Each call loads and saves the .config file again; a key with no existing appSettings
            // entry is left out, because only existing entries are updated and the return value is
            // ignored here.
            SetXmlConfigFileKeyValue("MachineName", Dns.GetHostName());
            // Saves the final service name so that OnBeforeUninstall and Uninstall later open the
            // same service.
            SetXmlConfigFileKeyValue("serviceName", serviceInstaller.ServiceName);
            SetXmlConfigFileKeyValue("ProductionDirectory", GetContextParameter("prodDir"));
            SetXmlConfigFileKeyValue("TestDirectory", GetContextParameter("testDir"));
            SetXmlConfigFileKeyValue("SmtpServer", GetContextParameter("smtpServer"));
            SetXmlConfigFileKeyValue("EmailRecipients", GetContextParameter("emailRecipients"));

            string accountType = GetContextParameter("account");

            // With no account parameter the service runs under a user account, which takes the
            // username and password parameters below.
            if (accountType.Length == 0) accountType = "user";
            switch (accountType)
            {
                case "user":
                    userInfoRequired = true;
                    processInstaller.Account = ServiceAccount.User;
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
                // Any unrecognised value is handled like "user"; the switch is case-sensitive, so
                // account=LocalSystem lands here rather than in the localsystem case.
                default:
                    processInstaller.Account = ServiceAccount.User;
                    userInfoRequired = true;
                    break;
            }

            // Only the user-account cases take credentials; absent parameters arrive as empty
            // strings.
            if (userInfoRequired)
            {
                processInstaller.Username = GetContextParameter("username");
                processInstaller.Password = GetContextParameter("password");
            }
        }

        /// <summary>
        /// Runs after base.Install has registered the service, so its key under
        /// HKLM\System\CurrentControlSet\Services already exists and can be opened for writing.
        /// </summary>
        public override void Install(IDictionary stateServer)
        {
            base.Install(stateServer);

            RegistryKey system, currentControlSet, services, appKey;
            // Each level is opened in turn and closed at the end in reverse order; only the
            // service's own key is opened writable.
            system = Registry.LocalMachine.OpenSubKey("System");
            currentControlSet = system.OpenSubKey("CurrentControlSet");
            services = currentControlSet.OpenSubKey("Services");
            appKey = services.OpenSubKey(serviceInstaller.ServiceName, true);
            appKey.SetValue("Description", @"This service monitors one or more services at certain specified intervals; checks the status of the service, and optionally, checks and verifies tcp port listeners are operational.");
            System.Console.WriteLine("ImagePath: " + appKey.GetValue("ImagePath"));

            // Update the ImagePath with the service name.
            string imagePath = (string)appKey.GetValue("ImagePath");
            // Appends the service name as a -s switch with no space, so an ImagePath of
            // C:\x\Monitor.exe with service name Svc becomes C:\x\Monitor.exe -sSvc.
            imagePath += " -s" + serviceInstaller.ServiceName;
            appKey.SetValue("ImagePath", imagePath);

            // Creating and at once closing the key just ensures that Parameters exists; Uninstall
            // deletes it again.
            RegistryKey subKey = appKey.CreateSubKey("Parameters");
            subKey.Close();

            appKey.Close();
            services.Close();
            currentControlSet.Close();
            system.Close();
        }

        /// <summary>
        /// Restores the saved name so the base uninstall removes the service under the name it was
        /// installed with, not the constructor's default.
        /// </summary>
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            base.OnBeforeUninstall(savedState);
            serviceInstaller.ServiceName = GetXmlConfigFileKeyValue("serviceName");
        }

        public override void Uninstall(IDictionary stateServer)
        {
            base.Uninstall(stateServer);
            RegistryKey system, currentControlSet, services, appKey;

            system = Registry.LocalMachine.OpenSubKey("System");
            currentControlSet = system.OpenSubKey("CurrentControlSet");
            services = currentControlSet.OpenSubKey("Services");
            // The name comes from the config file, matching the key that Install wrote to.
            appKey = services.OpenSubKey(GetXmlConfigFileKeyValue("serviceName"), true);

            // The base uninstall may already have removed the service's key. Where the key is
            // left, a missing Parameters subkey throws, which stops the uninstall.
            if (appKey != null)
            {
                appKey.DeleteSubKeyTree("Parameters");

                appKey.Close();
            }
            services.Close();
            currentControlSet.Close();
            system.Close();
        }

        /// <summary>
        /// Sets the value attribute of every appSettings add element whose key equals keyName
        /// (case-sensitive), then saves the file even when nothing matched; returns true if at
        /// least one entry matched.
        /// </summary>
        private static bool SetXmlConfigFileKeyValue(string keyName, string keyValue)
        {
            // The config path is the executing assembly's full path with ".config" appended.
            FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location + ".config");

            if (!fi.Exists)
                throw new InstallException("Missing config file");

            XmlDocument doc = new XmlDocument();
            // A null resolver keeps the loader from fetching external resources such as DTDs.
            doc.XmlResolver = null;
            doc.Load(fi.FullName);
            bool found = false;

            // update the existing value at /configuration/appSettings
            foreach (XmlNode node in doc["configuration"]["appSettings"])
            {
                // Every add element must carry key and value attributes, because GetNamedItem
                // returns null otherwise.
                if (node.Name == "add" && node.Attributes.GetNamedItem("key").Value == keyName)
                {
                    node.Attributes.GetNamedItem("value").Value = keyValue;
                    found = true;
                }
            }

            doc.Save(fi.FullName);

            return found;
        }

        /// <summary>
        /// Reads the same file as SetXmlConfigFileKeyValue and returns the value of the last add
        /// entry with that key, or null when none has it.
        /// </summary>
        public static string GetXmlConfigFileKeyValue(string keyName)
        {
            FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location + ".config");

            if (!fi.Exists)
                throw new InstallException("Missing config file");

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fi.FullName);

            string retVal = null;

            // read the value at /configuration/appSettings
            foreach (XmlNode node in doc["configuration"]["appSettings"])
            {
                if (node.Name == "add" && node.Attributes.GetNamedItem("key").Value == keyName)
                    retVal = node.Attributes.GetNamedItem("value").Value;
            }

            return retVal;
        }


    }
}
