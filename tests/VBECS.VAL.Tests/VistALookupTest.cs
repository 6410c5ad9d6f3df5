/*
 * Runs the VBECS.VAL lookups end to end through the shared VistALink broker, against a VistAServer
 * started in this process on loopback port 18019 and fed from vista-data.xml. Connection failures
 * are exercised with separate VistALinkConnection objects. The server starts once per fixture, and
 * LogonUser.LogonUserDivisionCode is set before any test runs. Teardown closes the broker held by
 * VistaLinkConnectionContext before stopping the server. Row counts and codes asserted here come
 * from the data file, so editing that file changes what the tests expect.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Thread = System.Threading.Thread;
using NUnit.Framework;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.VistALink.Client;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;
using renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages;
using renrelio.vbecs.ExceptionManagement;
using VBECS.Shared.AppServices;
using VistA;

namespace renrelio.vbecs.DAL.VAL.Tests
{
	/// <summary>
	/// The lookups of VBECS.VAL through the program's broker, against the VistA stand-in.
	/// </summary>
	[TestFixture]
	public class VistALookupTest
	{
		private VistAServer _vista;

		[TestFixtureSetUp]
		public void StartVistA()
		{
			// Port 18019 is shared with LogonWithWrongCodesIsRefused, which connects to this same
			// server directly.
			_vista = new VistAServer(IPAddress.Loopback, 18019,
				new VistAData(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vista-data.xml")), "VBECS1234", "VERIFY.1234", "53311");
			_vista.Start();
			// Set once for the whole fixture, ahead of every lookup test.
			LogonUser.LogonUserDivisionCode = "589A4";
		}

		[TestFixtureTearDown]
		public void StopVistA()
		{
			// The broker is closed before the server stops, so its session ends while the server
			// is still listening.
			VistaLinkConnectionContext.Instance().VistaLinkBroker.Close();
			_vista.Stop();
		}

		[Test]
		public void LookupsReturnWhatVistAHoldsForTheirParameters()
		{
			DataTable divisions = Divisions.GetDivisionList();
			// The division list is compared by position, so a lookup that returned the same
			// divisions in another order would fail here.
			Assert.AreEqual(new object[] { "589", "589A4" }, new object[] { divisions.Rows[0]["DivisionCode"], divisions.Rows[1]["DivisionCode"] });

			DataTable users = BloodBankUsers.GetBloodBankUsers().Tables["BloodBankUser"];
			Assert.AreEqual(3, users.Rows.Count);
			Assert.AreEqual("REED,PAUL", users.Rows[1]["UserName"]);

			Assert.AreEqual(2, AccessionAreas.GetBloodBankAccessionAreas().Rows.Count);

			// Specimen UID 0589301027 is expected to lead to exactly one order row, lab order
			// 1046.
			DataTable order = LabOrder.GetLabOrderNumberBySpecimenUID("0589301027").Tables["LabOrder"];
			Assert.AreEqual(1, order.Rows.Count);
			Assert.AreEqual("1046", order.Rows[0]["LabOrderNumber"]);

			Assert.AreEqual("391", LaboratoryTest.GetLaboratoryTestData("PLATELET COUNT").Rows[0]["TestIen"]);
		}

		[Test]
		public void LabResultsAreFilteredAndTheirHL7DatesRead()
		{
			DataTable accession = LabOrder.GetLabAccessionByLabOrderNumber("1045").Tables["LabTest"];
			Assert.AreEqual(2, accession.Rows.Count);
			// SpecimenCollectionDate comes back as a DateTime, so the lookup has already turned
			// the HL7 time text into a date.
			Assert.AreEqual(new DateTime(2026, 12, 1, 7, 30, 0), accession.Rows[0]["SpecimenCollectionDate"]);

			// The results are filtered by date range, division 589, the test name list and the
			// second list. Only one HEMOGLOBIN result, 8.1, passes all four filters.
			DataTable results = LaboratoryTest.GetLaboratoryTestResults(new DateTime(2026, 12, 1), DateTime.Today, "589",
				new ArrayList { "HEMOGLOBIN" }, new ArrayList { "100234", "100871" }).Tables["LabTest"];
			Assert.AreEqual(1, results.Rows.Count);
			Assert.AreEqual("8.1", results.Rows[0]["Result"]);
			Assert.AreEqual(new DateTime(2026, 12, 1, 8, 15, 0), results.Rows[0]["ResultDateTime"]);
			// A range that ended before the result leaves it out.
			Assert.IsNull(LaboratoryTest.GetLaboratoryTestResults(new DateTime(2026, 11, 1), new DateTime(2026, 11, 30), "589",
				new ArrayList { "HEMOGLOBIN" }, new ArrayList { "100234", "100871" }).Tables["LabTest"]);
		}

		[Test]
		public void UnknownRpcFaultReachesTheCallerAsItsException()
		{
			// Assert.Throws returns the thrown exception, so its fault details can be checked. The
			// fault actor repeats the unknown RPC name.
			RpcFaultException xcp = Assert.Throws<RpcFaultException>(delegate
			{
				VistaLinkConnectionContext.Instance().VistaLinkBroker.ExecuteRpc("VBECS NO SUCH LOOKUP");
			});
			Assert.AreEqual("VBECS NO SUCH LOOKUP", xcp.FaultInfo.FaultActor);
			// The session stays usable after a fault.
			Assert.AreEqual(2, Divisions.GetDivisionList().Rows.Count);
		}

		[Test]
		public void LogonWithWrongCodesIsRefused()
		{
			// A separate connection to the same server, independent of the broker that the lookups
			// use.
			using (VistALinkConnection connection = new VistALinkConnection(new ServerConnectionInfo(IPAddress.Loopback, 18019)))
			{
				connection.Connect();
				VistALinkException xcp = Assert.Throws<VistALinkException>(delegate
				{
					connection.Logon(new VistASecurityCode("VBECS1234"), new VistASecurityCode("WRONG.CODE"), "589");
				});
				StringAssert.Contains("Not a valid ACCESS CODE/VERIFY CODE pair.", xcp.Message);
				// After the refused logon, the connection must not report itself as logged on.
				Assert.IsFalse(connection.IsLoggedOn);
			}
		}

		[Test]
		public void UnreachableServerIsANetworkError()
		{
			// Nothing is expected to listen on loopback port 1. Connect fails, and the failure
			// must surface as VistALinkNetworkErrorException.
			VistALinkConnection connection = new VistALinkConnection(new ServerConnectionInfo(IPAddress.Loopback, 1));
			Assert.Throws<VistALinkNetworkErrorException>(delegate { connection.Connect(); });
		}

		[Test]
		public void RpcNotAnsweredInItsTimeIsInterrupted()
		{
			// A server that gives its setup and intro, then answers nothing.
			TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
			// Port 0 lets the system pick a free port, which is read back from LocalEndpoint when
			// connecting.
			silent.Start();
			Thread server = new Thread(delegate()
			{
				using (TcpClient client = silent.AcceptTcpClient())
				{
					NetworkStream stream = client.GetStream();
					// Reads the client's setup request up to its EOT byte, then sends a
					// setup-and-intro response ending in EOT, so Connect completes.
					while (stream.ReadByte() != GlobalConfig.EOTByte) { }
					byte[] intro = new SecuritySetupAndIntroResponseMessage(new RemoteServerSetupAndIntroInfo("SILENT", "ROU", "VAH", "NULL", 3, new Timeout(600000), "Answers nothing.")).ToXmlByteArray();
					stream.Write(intro, 0, intro.Length);
					stream.WriteByte(GlobalConfig.EOTByte);
					// Reads and discards whatever the client sends until it closes, so the RPC
					// never gets an answer.
					while (stream.ReadByte() != -1) { }
				}
			});
			// A background thread, so a thread still blocked in AcceptTcpClient or ReadByte does
			// not keep the test process alive.
			server.IsBackground = true;
			server.Start();
			try
			{
				VistALinkConnection connection = new VistALinkConnection(new ServerConnectionInfo(IPAddress.Loopback, ((IPEndPoint)silent.LocalEndpoint).Port));
				connection.Connect();
				// The RPC's short Timeout is what ends the call with VistALinkClientRPCException
				// while the server stays silent.
				Assert.Throws<VistALinkClientRPCException>(delegate { connection.ExecuteRpc(new RpcRequest("VBECS PING", "VBECS CONTEXT", new Timeout(1000))); });
			}
			finally
			{
				// The listener is stopped in finally, which frees the port even when the assertion
				// fails.
				silent.Stop();
			}
		}

		[Test]
		public void HospitalLocationsReadTheDatabaseCacheFirst()
		{
			// The test expects SqlConnectionException from this lookup even though the VistA
			// server is running.
			Assert.Throws<SqlConnectionException>(delegate { HospitalLocation.GetHospitalLocationsByDivision("589"); });
		}
	}
}
