/*
 * Starts a VistALink listener service, an HL7 SimpleListener and the service monitor in this
 * process. Config files for three watched services are written beside the test assembly first. The
 * environment variable, config files and SMTP sink are in place before the monitor starts, and
 * both listeners are serving before it does. Setup waits until the sink has a mail, or about ten
 * seconds pass, then a little longer. The tests then only read the file-backed event log and the
 * captured mail. TearDown stops everything in the reverse of the start order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NUnit.Framework;
using renrelio.vbecs.DAL.HL7.Listener.Core;
using renrelio.vbecs.DAL.HL7AL;
using VistALink.Listener.WinService;

namespace VbecsServiceMonitor.Tests
{
	/// <summary>
	/// The monitor as its service starts it, watching two VistALink listener services (one
	/// whose port VistALink.Listener.WinService's listener serves, one whose port nobody serves)
	/// and an HL7 listener service whose port VBECS.DAL.HL7.Listener.Core's listener serves. The
	/// event log goes to files (MONO_EVENTLOG_TYPE) and the warning mail to an SMTP sink of the test.
	/// </summary>
	[TestFixture]
	public class ServiceMonitorTest
	{
		/// <summary>
		/// Derived only to expose the protected OnStart and OnStop, so the service runs inside the
		/// test without a service host.
		/// </summary>
		private class StartableListener : VistALinkXmlRpcService
		{
			public void Start() { OnStart(new string[0]); }
			/// <summary>
			/// new hides the base Stop, so this call goes straight to OnStop.
			/// </summary>
			public new void Stop() { OnStop(); }
		}

		private class StartableMonitor : ServiceMonitor
		{
			public void Start() { OnStart(new string[0]); }
			public new void Stop() { OnStop(); }
		}

		private StartableListener _listener;
		private SimpleListener _hl7Listener;
		private StartableMonitor _monitor;
		private TcpListener _smtpSink;
		private string _mail;

		[TestFixtureSetUp]
		public void StartServices()
		{
			// A fresh directory per run keeps entries from earlier runs out of what EntriesOf
			// finds.
			string eventLogDirectory = Path.Combine(Path.GetTempPath(), "vbecs-monitor-test-" + Guid.NewGuid().ToString("N"));
			// Set before any event log is opened. Mono's local event log type then keeps the
			// entries as files under this directory.
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + eventLogDirectory);
			// These ports become each config's listenerPortNumber. 18021 is served by the
			// VistALink listener, 18023 by the HL7 listener, and 18022 by nothing.
			WriteServiceConfig("VistALinkListener", "VistALink RPC XML Listener", 18021);
			WriteServiceConfig("StoppedListener", "Stopped VistALink Listener", 18022);
			WriteServiceConfig("HL7Listener", "VBECS HL7 Listener", 18023);

			// Bound on loopback at the standard SMTP port 25, where the monitor's warning mail is
			// expected to arrive.
			_smtpSink = new TcpListener(IPAddress.Loopback, 25);
			_smtpSink.Start();
			// One background thread serves the single mail connection and cannot hold the process
			// open after the tests.
			new Thread(ReceiveMail) { IsBackground = true }.Start();

			_listener = new StartableListener();
			_listener.Start();
			// The row gives the HL7 listener its interface settings, with typed active and port
			// columns. Its VbecsPortNumber of 18023 matches the port in the HL7Listener config.
			DataTable hl7Interface = new DataTable();
			foreach (string column in new[] { "InterfaceName", "FieldSeparator", "EncodingCharacters", "VbecsApplicationId", "VbecsFacilityId",
				"InterfaceApplicationId", "InterfaceFacilityId", "ProcessingId", "VersionId", "VbecsIPAddress" })
				hl7Interface.Columns.Add(column);
			hl7Interface.Columns.Add("InterfaceActiveIndicator", typeof(bool));
			hl7Interface.Columns.Add("VbecsPortNumber", typeof(int));
			_hl7Listener = new SimpleListener(new HL7Interface(hl7Interface.Rows.Add("PT_UPDATE", "|", "^~\\&", "VBECS ADT", "500", "MPIF TRIGGER", "500", "T", "2.4", "127.0.0.1", true, 18023)));
			_hl7Listener.Start();
			_monitor = new StartableMonitor();
			_monitor.Start();

			// Polls every 100 ms, up to 100 times, for the sink to store a mail. The extra half
			// second gives the monitor time to write its log entries.
			for (int i = 0; i < 100 && _mail == null; i++)
				Thread.Sleep(100);
			Thread.Sleep(500);
		}

		[TestFixtureTearDown]
		public void StopServices()
		{
			// The monitor is stopped before the services it watches.
			_monitor.Stop();
			_listener.Stop();
			_hl7Listener.Stop();
			_smtpSink.Stop();
		}

		/// <summary>
		/// A listener service's config: a VistALink listener's with its VistALink section, an
		/// HL7 listener's (folder HL7Listener) without.
		/// </summary>
		private static void WriteServiceConfig(string folder, string serviceName, int port)
		{
			// Each config goes under WinServices/<folder> beside the test assembly. The folder
			// name also selects the config file name.
			string directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WinServices", folder);
			Directory.CreateDirectory(directory);
			bool hl7 = folder == "HL7Listener";
			// Each config sets the watched service's name and port. MonitorMaxRetries of 1 is why
			// the stopped listener's log entry reads after 1 attempts.
			File.WriteAllText(Path.Combine(directory, hl7 ? "HL7Listener.exe.config" : "VistALink.Listener.WinService.exe.config"),
				"<configuration><appSettings>" +
				"<add key=\"serviceName\" value=\"" + serviceName + "\" />" +
				"<add key=\"PrimaryDbConnectionString\" value=\"Data Source=127.0.0.1,1\" />" +
				"<add key=\"listenerIpAddress\" value=\"127.0.0.1\" /><add key=\"listenerPortNumber\" value=\"" + port + "\" />" +
				"<add key=\"MonitorService\" value=\"true\" /><add key=\"AllowPing\" value=\"true\" />" +
				"<add key=\"MonitorInterval\" value=\"300\" /><add key=\"MonitorMaxRetries\" value=\"1\" />" +
				"</appSettings>" + (hl7 ? string.Empty : "<VistALink><RpcList /></VistALink>") + "</configuration>");
		}

		/// <summary>
		/// A one-mail SMTP server: it takes the dialog and keeps the message.
		/// </summary>
		private void ReceiveMail()
		{
			// Only one connection is ever accepted, so a second SMTP client would get no answer.
			using (TcpClient client = _smtpSink.AcceptTcpClient())
			{
				StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
				// SMTP needs CRLF line ends and each reply sent at once, hence NewLine and
				// AutoFlush.
				StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
				writer.WriteLine("220 sink");
				StringBuilder data = new StringBuilder();
				string line;
				bool inData = false;
				while ((line = reader.ReadLine()) != null)
				{
					if (inData)
					{
						// A lone dot ends the DATA section. Only then is the collected text
						// published to _mail, so setup never sees a partly received message.
						if (line == ".") { inData = false; _mail = data.ToString(); writer.WriteLine("250 queued"); }
						else data.AppendLine(line);
					}
					else if (line.StartsWith("DATA")) { inData = true; writer.WriteLine("354 go on"); }
					else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
					else writer.WriteLine("250 ok");
				}
			}
		}

		private static EventLogEntry[] EntriesOf(string serviceName)
		{
			// Keeps the entries whose Source is the monitor's TestServiceController prefix
			// followed by the service name.
			return Array.FindAll(new EventLog("Application").Entries.Cast(),
				entry => entry.Source == "VbecsServiceMonitor.TestServiceController: " + serviceName);
		}

		[Test]
		public void ServedListenerIsPingedSilently()
		{
			// The served VistALink listener answers its ping, so nothing is logged for it.
			Assert.AreEqual(0, EntriesOf("VistALink RPC XML Listener").Length);
		}

		[Test]
		public void ServedHL7ListenerAnswersThePingAndIsPingedSilently()
		{
			Assert.AreEqual(0, EntriesOf("VBECS HL7 Listener").Length);
		}

		[Test]
		public void StoppedListenerIsLoggedAndMailed()
		{
			EventLogEntry[] entries = EntriesOf("Stopped VistALink Listener");
			// The unserved port yields an Error entry mentioning SocketException and an entry
			// saying the retries ran out. The mail names the computer as testhost.
			Assert.IsTrue(Array.Exists(entries, entry => entry.EntryType == EventLogEntryType.Error && entry.Message.Contains("SocketException")));
			Assert.IsTrue(Array.Exists(entries, entry => entry.Message.Contains("Unable to ping service after 1 attempts.")));
			StringAssert.Contains("Warning for service: Stopped VistALink Listener on computer: testhost", _mail);
		}
	}

	internal static class EntryCollectionExtensions
	{
		/// <summary>
		/// Turns the non-generic collection into an array, so Array.FindAll can filter it with a
		/// lambda.
		/// </summary>
		public static EventLogEntry[] Cast(this EventLogEntryCollection entries)
		{
			// Enumerated once: the monitor may still be writing, so a count taken apart from the
			// copy can fall short.
			List<EventLogEntry> result = new List<EventLogEntry>();
			foreach (EventLogEntry entry in entries)
				result.Add(entry);
			return result.ToArray();
		}
	}
}
