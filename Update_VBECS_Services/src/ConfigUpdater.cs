using System;
using System.Xml;
using System.Collections;
using System.IO;

namespace Update_VBECS_Services
{
	/// <summary>
	/// This program updates the connection strings and the patient name length settings in the service config files.
	/// </summary>
	class ConfigUpdater
	{
		static bool _updateTest = true; // assumption here is to update test.  Can be set to Production at the prompt.
		const string FIRSTNAME = "PatientFirstNameMaximumLength";
		const string LASTNAME = "PatientLastNameMaximumLength";
		const string MIDDLENAME = "PatientMiddleNameMaximumLength";
		const string FULLNAME = "PatientFullNameMaximumLength";
		static string _server1 = string.Empty;
		static string _server2 = string.Empty;
		static string logText = string.Empty;

		[STAThread]
		static void Main(string[] args)
		{
			AddLogEntry("Beginning update.\n");
			bool everythingSuccessful = true;

			GatherUserInput();

			AddLogEntry("\nBeginning update for server 1.\n");
			if (UpdateConfigFiles(_server1))
				AddLogEntry("Proccessing was successful for server 1.  Wooooo!\n");
			else
			{
				everythingSuccessful = false;
				AddLogEntry("Proccessing was not successful for server 1.\n");
			}

			AddLogEntry("\nBeginning update for server 2.\n");
			if (UpdateConfigFiles(_server2))
				AddLogEntry("Proccessing was successful for server 2.  Wooooo!\n");
			else
			{
				everythingSuccessful = false;
				AddLogEntry("Proccessing was not successful for server 2.\n");
			}

			SaveLog();

			// The log is saved before this message, so its location is valid when a failure is
			// reported.
			if (everythingSuccessful)
			{
				Console.WriteLine("\n\nUpdate was successful!  Press Enter to exit!");
				Console.ReadLine();
			}
			else
			{
				Console.WriteLine("\n\nOne or more updates failed. Please review the log at c:\\temp for errors. Press Enter to exit!");
				Console.ReadLine();
			}
		}

		private static void GatherUserInput()
		{
			bool userOk = false;

			while ( !userOk )
			{
				PromptForTestOrProd();
				PromptForServerNames();
				var userText = "You have entered the following values:\nServer 1: " + _server1 + "\nServer 2: " + _server2 + "\n\nIf these values are correct, press Enter to proceed.  Entry of any other text here will allow you to re-enter values!";
				Console.WriteLine(userText);
				string line = Console.ReadLine();

				// Only an empty line confirms; any other text, even spaces, restarts both prompts.
				userOk = (line == string.Empty);
			}
		}

		private static void PromptForTestOrProd()
		{
			bool env = false;
			while (!env)
			{
				Console.Write("Please enter ''T'' to update VBECS test or ''P'' for VBECS production: ");
				string resp = Console.ReadLine().ToUpper();
				if (resp == "T" || resp == "P")
				{
					env = true;
					_updateTest = (resp == "T");
					AddLogEntry("Test or Production: user has entered: " + resp + "\n");
				}
			}
		}

		private static void PromptForServerNames()
		{
			bool serversOK = false;
			while (!serversOK)
			{
				Console.Write("Please enter the name of server #1: ");
				var serv1 = Console.ReadLine().ToUpper();
				Console.Write("Please enter the name of server #2: ");
				var serv2 = Console.ReadLine().ToUpper();
				// trimmed in case user just put spaces
				if (serv1.Trim().Length == 0 || serv2.Trim().Length == 0)
					Console.Write("One or both server names are blank.  Please re-enter.\n");
				else if (serv1.Trim() == serv2.Trim())
					Console.Write("Server names are equal.  Please re-enter.\n");
				else if (serv1.ToUpper().IndexOf("CLU") > 0 || serv2.ToUpper().IndexOf("CLU") > 0)
					Console.Write("One or both server names appear to be the cluster name.  Please re-enter.\n");
				else
				{
					_server1 = serv1;
					_server2 = serv2;
					serversOK = true;
					AddLogEntry("Server #1: user has entered: " + _server1 + "\n");
					AddLogEntry("Server #2: user has entered: " + _server2 + "\n");
				}
			}
		}

		/// <summary>
		/// This completes the update process for the incoming server.  
		/// It will return true if successfull.  False if not.
		/// </summary>
		/// <param name="serverName"></param>
		/// <returns></returns>
		private static bool UpdateConfigFiles(string serverName)
		{
			try
			{
				ArrayList folderList = GetFolderList(serverName);

				// A failure in any folder stops the loop, so folders before it stay updated and
				// later ones are left untouched.
				for (int i = 0; i < folderList.Count; i++)
				{
					string folder = (string)folderList[i];
					UpdatePath(folder);
				}
			}
			catch (IOException e)
			{
				Console.WriteLine("There was an error updating the configuration file for server: " + serverName + ".  The most common cause of this error is an incorrect server name.  Please rerun");
				AddLogEntry("ERROR!:" + e + "\n");
				return false;
			}
			catch (Exception e)
			{
				Console.Write("There was an error processing the configuration filefor server:" + serverName);
				AddLogEntry("ERROR!:" + e + "\n");
				return false;
			}
			return true; // successful!
		}

		/// <summary>
		/// This updates the connection string in the config file of the incoming folder path,
		/// replacing the database name with the folder name.
		/// For listener services the patient name length settings are added when missing.
		/// </summary>
		/// <param name="folderPath"></param>
		private static void UpdatePath(string folderPath)
		{
			string configFile = GetConfigFile(folderPath);
			string fullConfigPath = folderPath + "\\" + configFile;
			XmlDocument doc = new XmlDocument();
			// No resolver is set, so external DTDs and entities in the config are not fetched
			// while loading.
			doc.XmlResolver = null;
			doc.Load(fullConfigPath);
			XmlNodeList addNodes = doc.SelectNodes("//add");
			// Only the first add element anywhere in the document is treated as the connection
			// string, so the config must list it before any other add element.
			string connectionString = addNodes[0].Attributes["value"].Value;
			string folderName = Path.GetFileName(folderPath);
			AddLogEntry("Connection String before: " + connectionString + "\n");
			// Keeps everything before the last "VBECS" and swaps in the folder name, e.g.
			// "...Database=VBECS_Old" in folder "VBECS_New" becomes "...Database=VBECS_New". A
			// string without "VBECS" makes LastIndexOf return -1 and Substring throw, which fails
			// the whole server.
			connectionString = connectionString.Substring(0, connectionString.LastIndexOf("VBECS"));
			connectionString += folderName;
			AddLogEntry("Connection String after: " + connectionString + "\n");
			addNodes[0].Attributes["value"].Value = connectionString;

			// IndexOf must be greater than zero, so a folder path that starts with "LISTENER"
			// would not match; full UNC paths never start there.
			if (folderPath.ToUpper().IndexOf("LISTENER") > 0)
			{
				// Each check runs after the previous add, so the four settings are added at most
				// once per run even if the tool is run again.
				if (!CheckDuplicates(doc, FIRSTNAME))
					AddNewNode(doc, fullConfigPath, FIRSTNAME);
				if (!CheckDuplicates(doc, LASTNAME))
					AddNewNode(doc, fullConfigPath, LASTNAME);
				if (!CheckDuplicates(doc, MIDDLENAME))
					AddNewNode(doc, fullConfigPath, MIDDLENAME);
				if (!CheckDuplicates(doc, FULLNAME))
					AddNewNode(doc, fullConfigPath, FULLNAME);
			}

			doc.Save(fullConfigPath);

			AddLogEntry("Updated path: " + fullConfigPath + "\n\n");
		}

		/// <summary>
		/// This checks whether a setting with the given key already exists.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		private static bool CheckDuplicates(XmlDocument doc, string item)
		{
			XmlNodeList addNodes = doc.GetElementsByTagName("add");
			for (int i = 0; i < addNodes.Count; i++)
			{
				// Every add element must carry a key attribute; one without it makes this line
				// throw and stops the server's update.
				string key = addNodes[i].Attributes["key"].Value;
				// Keys are compared without regard to case, so an existing setting in any casing
				// counts as present and is not added again.
				if (key.ToUpper().Equals(item.ToUpper()))
					return true;
			}
			return false;
		}

		/// <summary>
		/// This adds a new setting with a value of 30 to the appSettings and saves the file.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="path"></param>
		/// <param name="attribute"></param>
		private static void AddNewNode(XmlDocument doc, string path, string attribute)
		{
			XmlNode newNode = doc.CreateNode(XmlNodeType.Element, "add", null);
			XmlNodeList appSettings = doc.GetElementsByTagName("appSettings");
			XmlAttribute keyAttribute = doc.CreateAttribute("key");
			keyAttribute.Value = attribute;
			XmlAttribute valueAttribute = doc.CreateAttribute("value");
			valueAttribute.Value = "30";
			newNode.Attributes.Append(keyAttribute);
			newNode.Attributes.Append(valueAttribute);
			// The new setting goes under the first appSettings element; a config without one makes
			// this line throw.
			appSettings[0].AppendChild(newNode);
			// Saving here writes the file after every added setting, and the final save in
			// UpdatePath writes it once more with the connection string change.
			doc.Save(path);
		}

		/// <summary>
		/// This gets the only config file in the folder where updates need to be made.
		/// </summary>
		/// <param name="folder"></param>
		/// <returns></returns>
		private static string GetConfigFile(string folder)
		{
			DirectoryInfo dirInfo = new DirectoryInfo(folder);
			FileInfo[] filesInfo = dirInfo.GetFiles("*.config");
			// The service folder must hold exactly one .config file, otherwise that server's
			// update stops with an error.
			if (filesInfo.GetLength(0) == 0)
				throw new Exception("There are no config files!");
			else if (filesInfo.GetLength(0) > 1)
				throw new Exception("There is more than one config file!");
			return (filesInfo[0].Name);
		}

		/// <summary>
		/// This gets a folder list for the given server in the given environment.
		/// Each entry is the full path of a folder under \\&lt;server&gt;\c$\Program Files\Vista\VBECS[ Test]\WinServices\
		/// </summary>
		/// <param name="serverName"></param>
		/// <returns></returns>
		private static ArrayList GetFolderList(string serverName)
		{
			string t = string.Empty;
			if (_updateTest)
				t = " Test";
			// The " Test" suffix selects the test install folder, e.g. server ABC in test gives
			// \\ABC\c$\Program Files\Vista\VBECS Test\WinServices\.
			string folder = @"\\" + serverName + @"\c$\Program Files\Vista\VBECS" + t + @"\WinServices\";
			var dir = new DirectoryInfo(folder);
			var folderList = new ArrayList();
			foreach (var dirInfo in dir.GetDirectories())
			{
				folderList.Add(dirInfo.FullName);
			}
			return folderList;
		}

		/// <summary>
		/// This adds a log entry to the log text.
		/// </summary>
		/// <param name="text"></param>
		private static void AddLogEntry(string text)
		{
			logText = logText + text;
		}

		/// <summary>
		/// This saves the log file to an agreed upon location.
		/// </summary>
		private static void SaveLog()
		{
			// Date parts are joined without padding, so times in the same run of seconds or
			// differently split digits can give the same name.
			var path = @"c:\temp\ConfigUpdates_" + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Year + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second + ".txt";

			// CreateNew throws if the file already exists, and the folder c:\temp must exist
			// beforehand; no log is written in either case.
			FileStream fs = new FileStream(path, FileMode.CreateNew);
			StreamWriter writer = new StreamWriter(fs);
			writer.Write(logText);
			writer.Close();
		}

	}
}
