/*
 * Runs Update_VBECS_Services.exe under Mono against a throwaway folder tree of two servers, each
 * holding a patient-update listener config and a service-monitor config, and answers its prompts
 * through standard input. The tests then check what it printed, the log it wrote and the rewritten
 * config files. SetUp builds a fresh tree and working directory for every test, and TearDown
 * deletes both, so tests and reruns never see each other's files.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using NUnit.Framework;

namespace renrelio.vbecs.Programs.Tests
{
	/// <summary>
	/// Update_VBECS_Services run against a local folder tree that stands for
	/// \\SERVER\c$\Program Files\Vista\VBECS Test\WinServices. The program upper-cases the server
	/// names, so the tree lives under an upper-case folder at the file-system root.
	/// </summary>
	[TestFixture]
	public class ConfigUpdaterTest
	{
		private const string ListenerFolder = "VBECS_PatientUpdateListener";
		private const string MonitorFolder = "VBECS_ServiceMonitor";
		private string _root;
		private string _workDir;

		[SetUp]
		public void SetUp()
		{
			// A random suffix gives each test its own root, for example
			// "/VBECSCONFIGUPDATERTEST1A2B3C4D".
			_root = "/VBECSCONFIGUPDATERTEST" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			foreach (string server in new string[] { "SRV1", "SRV2" })
			{
				foreach (string folder in new string[] { ListenerFolder, MonitorFolder })
				{
					string dir = ServiceFolder(server, folder);
					Directory.CreateDirectory(dir);
					// Each config starts with the catalog VBECS_OLD and no name-length settings,
					// so any change the assertions find was made by the program.
					File.WriteAllText(Path.Combine(dir, folder + ".exe.config"),
						"<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <appSettings>\n" +
						"    <add key=\"PrimaryDbConnectionString\" value=\"Data Source=db;Initial Catalog=VBECS_OLD\" />\n" +
						"    <add key=\"serviceName\" value=\"" + folder + "\" />\n  </appSettings>\n</configuration>\n");
				}
			}
			// The log goes to c:\temp, which MONO_IOMAP maps below the working directory.
			_workDir = Path.Combine(Path.GetTempPath(), Path.GetFileName(_root));
			Directory.CreateDirectory(Path.Combine(_workDir, "c:/temp"));
		}

		[TearDown]
		public void TearDown()
		{
			Directory.Delete(_root, true);
			Directory.Delete(_workDir, true);
		}

		private string ServiceFolder(string server, string folder)
		{
			return _root + "/" + server + "/c$/Program Files/Vista/VBECS Test/WinServices/" + folder;
		}

		private XmlDocument Config(string server, string folder)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(ServiceFolder(server, folder), folder + ".exe.config"));
			return doc;
		}

		/// <summary>
		/// A nonzero exit code fails the test with the program's output as the message, so callers
		/// only inspect output from runs that ended with code 0.
		/// </summary>
		private string Run(string answers)
		{
			string output;
			int exitCode = ProgramRunner.Run("Update_VBECS_Services.exe", _workDir, answers, out output);
			Assert.AreEqual(0, exitCode, output);
			return output;
		}

		[Test]
		public void UpdatesConnectionStringsAndListenerNameLengthsOnBothServers()
		{
			// Server names go in lower-case and without the leading slash; the program's
			// upper-casing, described in the fixture's summary, points them back to the SRV1 and
			// SRV2 trees.
			string server1 = _root.Substring(1).ToLower() + "/srv1";
			string server2 = _root.Substring(1).ToLower() + "/srv2";
			// Test install; the first pair of names is equal and is asked again.
			string output = Run("t\n" + server1 + "\n" + server1 + "\n" + server1 + "\n" + server2 + "\n\n\n");

			// The warning appears once, for the one pair of names that was entered equal.
			Assert.AreEqual(1, Regex.Matches(output, "Server names are equal").Count, output);
			StringAssert.Contains("Update was successful!", output);
			Assert.AreEqual(1, Directory.GetFiles(Path.Combine(_workDir, "c:/temp"), "ConfigUpdates_*.txt").Length);
			foreach (string server in new string[] { "SRV1", "SRV2" })
			{
				foreach (string folder in new string[] { ListenerFolder, MonitorFolder })
				{
					XmlDocument doc = Config(server, folder);
					// The program replaces the catalog with the service's folder name.
					Assert.AreEqual("Data Source=db;Initial Catalog=" + folder,
						doc.SelectSingleNode("//add[@key='PrimaryDbConnectionString']/@value").Value);
					XmlNodeList lengths = doc.SelectNodes("//add[contains(@key, 'NameMaximumLength')]");
					// Only the listener config gains name-length settings: four of them, each set
					// to 30.
					Assert.AreEqual(folder == ListenerFolder ? 4 : 0, lengths.Count, server + " " + folder);
					foreach (XmlNode node in lengths)
						Assert.AreEqual("30", node.Attributes["value"].Value);
				}
			}

			// A second run keeps the four settings once each. Its log may get the same name within
			// one second, so the first log goes.
			File.Delete(Directory.GetFiles(Path.Combine(_workDir, "c:/temp"))[0]);
			// An upper-case T also selects the test install, and this time the names differ, so no
			// answer is repeated.
			Run("T\n" + server1 + "\n" + server2 + "\n\n\n");
			XmlDocument again = Config("SRV1", ListenerFolder);
			foreach (string key in new string[] { "PatientFirstNameMaximumLength", "PatientLastNameMaximumLength", "PatientMiddleNameMaximumLength", "PatientFullNameMaximumLength" })
				Assert.AreEqual(1, again.SelectNodes("//add[@key='" + key + "']").Count, key);
		}

		[Test]
		public void MissingServerFolderReportsFailure()
		{
			// NOSUCH1 was never created, yet the run still exits with 0; the failure shows only in
			// the printed messages checked below.
			string output = Run("T\n" + _root.Substring(1) + "/NOSUCH1\n" + _root.Substring(1) + "/SRV2\n\n\n");

			StringAssert.Contains("error updating the configuration file for server: " + _root.Substring(1) + "/NOSUCH1", output);
			StringAssert.Contains("One or more updates failed", output);
		}
	}
}
