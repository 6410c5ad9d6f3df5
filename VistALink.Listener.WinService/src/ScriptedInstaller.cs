/*
 * Installs the listener as a Windows service and takes its server, database, port, address,
 * account and RPC DLL folder from installer context parameters. Before install it works out the
 * service name, writes it and the connection settings into the executable's .config file, and
 * picks the service account. After the base install it sets a description, appends " -s" and the
 * service name to the registry ImagePath, and creates a Parameters subkey. Uninstall reads the
 * service name back from the same .config file, so it acts on the service that was installed. The
 * .config file is loaded from disk and saved again on every read or write call.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Configuration.Install;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Xml;
using Microsoft.Win32;

namespace VistALink.Listener.WinService
{

    /// <summary>
    /// RunInstaller(true) lets installer tools such as InstallUtil find and run this class.
    /// </summary>
    [
    System.ComponentModel.RunInstaller(true)
    ]
    public class ScriptedInstaller : Installer
    {
        //---------------------------------------------------------------------
        private ServiceInstaller serviceInstaller;
        /// <summary>
        /// These two installers are shared by the constructor, OnBeforeInstall and Install, and
        /// OnBeforeInstall overwrites the name and account they start with.
        /// </summary>
        private ServiceProcessInstaller processInstaller;

        //---------------------------------------------------------------------
        const string MOCK_RPC_CONTAINER_DLL = "VistALink.Listener.Core.UnitTest.MockRpcContainer.dll";
        /// <summary>
        /// These file names are matched as suffixes of RpcList paths, and only entries ending with
        /// one of them get their folder replaced.
        /// </summary>
        const string VBECS_VAL_DLL = "VBECS.VAL.dll";

        //---------------------------------------------------------------------
        public ScriptedInstaller()
        {
            // Instantiate installers for process and services.
            processInstaller = new ServiceProcessInstaller();
            // The LocalSystem account and fixed name set below are only defaults: OnBeforeInstall
            // replaces both on install, and OnBeforeUninstall replaces the name on uninstall.
            serviceInstaller = new ServiceInstaller();
            // The services run under the local system account by default.
            processInstaller.Account = ServiceAccount.LocalSystem;
            // The services are started automatically.
            serviceInstaller.StartType = ServiceStartMode.Automatic;
            //The service name is required to be VistALink RPC XML Listener
            serviceInstaller.ServiceName = "VistALink RPC XML Listener";

            // Add service installers
            this.Installers.Add(serviceInstaller);
            // Adding them as child installers is what makes base.Install and base.Uninstall
            // register and remove the service.
            this.Installers.Add(processInstaller);
        }

        //---------------------------------------------------------------------
        //use this method to safely pull a parameter
        //Parameter bag is unforgiving since when parameters are set you must set all
        public string GetContextParameter(string key)
        {
            // Missing parameters come back as an empty string, never null, so callers can test for
            // "".
            string value = "";
            try
            {
                // A missing key gives null here, and the NullReferenceException from ToString is
                // caught below, as is any other exception.
                value = Context.Parameters[key].ToString();
            }
            catch
            {
                value = "";
            }

            return value;
        }
        //---------------------------------------------------------------------
        protected override void OnBeforeInstall(IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);
            //Set when the service runs under a user account
            bool isUserAccount = false;

            string theServiceName = GetContextParameter("serviceName");
            // With no serviceName the name comes from server and database, e.g. server SQL01 and
            // database DB1 give "VistALink RPC XML Listener SQL01_DB1", and empty values give
            // "VistALink RPC XML Listener _".
            if (theServiceName == "")
                theServiceName = "VistALink RPC XML Listener " +
                    GetContextParameter("server") + "_" + GetContextParameter("database");

            serviceInstaller.ServiceName = theServiceName;

            // The service itself reads serviceName from appSettings when it starts, and uninstall
            // reads it back, so this value must match the name the service is registered under.
            SetXmlConfigFileKeyValue("serviceName", serviceInstaller.ServiceName);
            SetXmlConfigFileKeyValue("serverName", GetContextParameter("server"));
            SetXmlConfigFileKeyValue("databaseName", GetContextParameter("database"));
            // Integrated security=SSPI means the database login is the Windows account chosen
            // below for the service.
            SetXmlConfigFileKeyValue("PrimaryDbConnectionString",
                "Connection Timeout=90;Data Source=" +
                GetContextParameter("server") + ";Initial Catalog=" +
                GetContextParameter("database") +
                ";persist security info=False;packet size=8192;integrated security=SSPI;Application Name=VBECS");

            SetXmlConfigFileKeyValue("listenerPortNumber", GetContextParameter("listenerPortNumber"));
            SetXmlConfigFileKeyValue("listenerIpAddress", GetContextParameter("listenerIpAddress"));
            // An empty vistalinkdllpath still rewrites matching RPC paths, with a bare "\" as
            // their folder.
            SetXmlConfigFileKeyValueForVistaLink(GetContextParameter("vistalinkdllpath"));

            string account = GetContextParameter("account");

            // Choose the account the service runs under.

            if (account.Length == 0) account = "user";
            // The match is case-sensitive, so "LocalSystem" or any other unlisted value falls to
            // the default and runs as a user account.
            switch (account)
            {

                case "user":
                    processInstaller.Account = ServiceAccount.User;
                    isUserAccount = true;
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
                    isUserAccount = true;
                    break;
            }
            //if its anything other than LocalService / LocalSystem /networkservice we need username and password
            //very important that the login account has been granted log on as a service
            if (isUserAccount)
            {
                // Both values are empty strings when their parameters are absent.
                processInstaller.Username = GetContextParameter("user");
                processInstaller.Password = GetContextParameter("password");
            }
        }

        //---------------------------------------------------------------------
        public override void Install(IDictionary stateServer)
        {
            // base.Install must run first because it creates the service's registry key that is
            // opened below.
            base.Install(stateServer);

            RegistryKey system = Registry.LocalMachine.OpenSubKey("System");
            RegistryKey currentcontrolset = system.OpenSubKey("CurrentControlSet");
            RegistryKey services = currentcontrolset.OpenSubKey("Services");
            // The key is opened writable so that SetValue can change the description and
            // ImagePath.
            RegistryKey myservice = services.OpenSubKey(serviceInstaller.ServiceName, true);

            myservice.SetValue("Description", "Receives incoming XML RPC request messages from the VistA VistALink client.");

            Console.WriteLine("ImagePath: " + myservice.GetValue("ImagePath"));

            RegistryKey Parameters;
            string ImagePathOriginal = (string)myservice.GetValue("ImagePath");
            // For example, ImagePath C:\Svc\Listener.exe and name X become "C:\Svc\Listener.exe
            // -sX", and a name with spaces is appended unquoted.
            string ImagePathNew = ImagePathOriginal + " -s" + serviceInstaller.ServiceName;

            myservice.SetValue("ImagePath", ImagePathNew);

            // CreateSubKey opens the key if it already exists, and the key is closed at once and
            // left empty.
            Parameters = myservice.CreateSubKey("Parameters");
            Parameters.Close();

            // Keys are closed in the reverse order they were opened.
            myservice.Close();
            services.Close();
            currentcontrolset.Close();
            system.Close();

        }

        //---------------------------------------------------------------------
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            base.OnBeforeUninstall(savedState);
            // The name comes from the .config file written during install, so uninstall needs none
            // of the install parameters.
            serviceInstaller.ServiceName = GetXmlConfigFileKeyValue("serviceName");
        }
        //---------------------------------------------------------------------
        public override void Uninstall(System.Collections.IDictionary stateServer)
        {
            base.Uninstall(stateServer);
            //Remove the sub key
            RegistryKey system = Registry.LocalMachine.OpenSubKey("System");
            RegistryKey currentcontrolset = system.OpenSubKey("CurrentControlSet");
            RegistryKey services = currentcontrolset.OpenSubKey("Services");
            // The name is read from the .config file again, and if that service key no longer
            // exists the cleanup is skipped.
            RegistryKey myservice = services.OpenSubKey(GetXmlConfigFileKeyValue("serviceName"), true);
            if (myservice != null)
            {
                // DeleteSubKeyTree throws if Parameters does not exist, so this relies on Install
                // having created it.
                myservice.DeleteSubKeyTree("Parameters");

                myservice.Close();
            }
            services.Close();
            currentcontrolset.Close();
            system.Close();

        }

        //---------------------------------------------------------------------
        private static bool SetXmlConfigFileKeyValue(string keyName, string keyValue)
        {
            //This is the log entry for our events
            EventLog.WriteEntry("VistALink Install", "KeyValue: " + keyValue);

            //check to see if the VistALink.Listener.WinService.exe.config file exists
            FileInfo configurationFile = new FileInfo(Assembly.GetExecutingAssembly().Location + ".config");
            // The path is the assembly path plus ".config", e.g. Listener.exe gives
            // Listener.exe.config, and a missing file aborts the install with InstallException.
            if (!configurationFile.Exists)
                throw new InstallException("Missing config file");

            XmlDocument listenerConfigDocument = new XmlDocument();
            // A null resolver stops the load from fetching external DTDs or entities.
            listenerConfigDocument.XmlResolver = null;
            listenerConfigDocument.Load(configurationFile.FullName);

            bool updatedAnySetting = false;

            //lookup the value that needs to be replaced
            foreach (XmlNode node in listenerConfigDocument["configuration"]["appSettings"])
            {
                // Comment and text nodes have names like "#comment" and are skipped, but each add
                // element must carry key and value attributes, and every duplicate key is updated.
                if (node.Name == "add" && node.Attributes.GetNamedItem("key").Value == keyName)
                {
                    node.Attributes.GetNamedItem("value").Value = keyValue;
                    updatedAnySetting = true;
                }
            }
            // The file is saved even when nothing matched, and the false result is ignored by
            // OnBeforeInstall.
            listenerConfigDocument.Save(configurationFile.FullName);
            return updatedAnySetting;
        }

        //---------------------------------------------------------------------
        private static bool SetXmlConfigFileKeyValueForVistaLink(string keyValue)
        {
            //This is the log entry for our events
            EventLog.WriteEntry("VistALink Install", "KeyValue: " + keyValue);

            // A trailing backslash is added when missing, e.g. D:\Dlls becomes D:\Dlls\.
            string newdirectory =
                keyValue.EndsWith("\\") ? keyValue : keyValue + "\\";

            //check to see if the VistALink.Listener.WinService.exe.config file exists
            FileInfo configurationFile = new FileInfo(Assembly.GetExecutingAssembly().Location + ".config");
            if (!configurationFile.Exists)
                throw new InstallException("Missing config file");

            XmlDocument listenerConfigDocument = new XmlDocument();
            listenerConfigDocument.XmlResolver = null;
            listenerConfigDocument.Load(configurationFile.FullName);

            bool updatedAnySetting = false;

            //lookup the value that needs to be replaced
            foreach (XmlNode node in
                listenerConfigDocument["configuration"]["VistALink"]["RpcList"])
            {
                // Only Rpc elements are rewritten, and each one needs an assemblyNameLocation
                // attribute.
                if (node.Name == "Rpc")
                {
                    string dllfilepath = node.Attributes.GetNamedItem("assemblyNameLocation").Value;
                    // For example, C:\old\VBECS.VAL.dll with folder D:\Dlls\ becomes
                    // D:\Dlls\VBECS.VAL.dll, keeping the file name and replacing the folder.
                    if (dllfilepath.EndsWith(MOCK_RPC_CONTAINER_DLL))
                    {
                        node.Attributes.GetNamedItem("assemblyNameLocation").Value = newdirectory + MOCK_RPC_CONTAINER_DLL;
                        updatedAnySetting = true;
                    }
                    else if (dllfilepath.EndsWith(VBECS_VAL_DLL))
                    {
                        node.Attributes.GetNamedItem("assemblyNameLocation").Value = newdirectory + VBECS_VAL_DLL;
                        updatedAnySetting = true;
                    }
                    else { updatedAnySetting = false; }
                }
            }
            listenerConfigDocument.Save(configurationFile.FullName);
            return updatedAnySetting;
        }

        //---------------------------------------------------------------------
        public static string GetXmlConfigFileKeyValue(string keyName)
        {
            //check to see if the VistALink.Listener.WinService.exe.config file exists
            FileInfo configurationFile = new FileInfo(Assembly.GetExecutingAssembly().Location + ".config");
            if (!configurationFile.Exists)
                throw new InstallException("Missing config file");

            XmlDocument listenerConfigDocument = new XmlDocument();
            listenerConfigDocument.XmlResolver = null;
            listenerConfigDocument.Load(configurationFile.FullName);

            // Returns null when no add element has the key.
            String theValue = null;

            //lookup the desired value
            foreach (XmlNode node in listenerConfigDocument["configuration"]["appSettings"])
            {
                // If the key appears more than once, the last matching entry wins.
                if (node.Name == "add" && node.Attributes.GetNamedItem("key").Value == keyName)
                    theValue = node.Attributes.GetNamedItem("value").Value;
            }
            return theValue;
        }
    }
}
