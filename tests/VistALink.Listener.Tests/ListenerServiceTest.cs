/*
 * Starts the Windows service's listener once for the whole fixture, through a subclass that
 * exposes the service's protected start and stop hooks. A new TCP connection is opened before each
 * test and closed after it. Requests are built with the VistALink message classes and sent as
 * bytes ended by the EOT byte. The reply is read up to the next EOT byte and parsed back into a
 * message object. The tests check an echoed ping, server and client faults, and system requests
 * that end with the socket being closed.
 */
using System;
using System.IO;
using System.Net.Sockets;
using NUnit.Framework;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;
using renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages;
using VistALink.Listener.WinService;

namespace VistALink.Listener.Tests
{
	/// <summary>
	/// The service's listener as OnStart creates it (config: 127.0.0.1, port 18020), spoken to
	/// with the VistALink message classes.
	/// </summary>
	[TestFixture]
	public class ListenerServiceTest
	{
		/// <summary>
		/// Runs the service in-process by calling its protected OnStart and OnStop; Stop hides the
		/// base member with new.
		/// </summary>
		private class StartableService : VistALinkXmlRpcService
		{
			public void Start() { OnStart(new string[0]); }
			public new void Stop() { OnStop(); }
		}

		private StartableService _service;
		private TcpClient _client;

		[TestFixtureSetUp]
		public void StartService()
		{
			_service = new StartableService();
			_service.Start();
		}

		[TestFixtureTearDown]
		public void StopService()
		{
			_service.Stop();
		}

		[SetUp]
		public void Connect()
		{
			_client = new TcpClient("127.0.0.1", 18020);
		}

		[TearDown]
		public void Disconnect()
		{
			_client.Close();
		}

		/// <summary>
		/// Sends the request followed by one EOT byte, then collects reply bytes up to but not
		/// including the next EOT byte and decodes them with the shared network encoding.
		/// </summary>
		private VistALinkMessage Send(byte[] message)
		{
			NetworkStream stream = _client.GetStream();
			stream.Write(message, 0, message.Length);
			stream.WriteByte(GlobalConfig.EOTByte);
			MemoryStream answer = new MemoryStream();
			int b;
			while ((b = stream.ReadByte()) != GlobalConfig.EOTByte)
				answer.WriteByte((byte)b);
			return new VistALinkMessageXmlFactory(new RpcParameterXmlFactory()).ParseXmlCreateVistALinkMessage(GlobalConfig.NetworkMessageEncoding.GetString(answer.ToArray()));
		}

		private VistALinkMessage SendRpc(string rpcName, string parameter)
		{
			RpcRequest request = new RpcRequest(rpcName, "Unit Test Security Context");
			request.Parameters.Add(new RpcStringParameter(1, parameter));
			return Send(new RpcRequestMessage(request).ToXmlByteArray());
		}

		[Test]
		public void PingIsEchoed()
		{
			Assert.AreEqual("Some test text", ((RpcResponseMessage)SendRpc("Unit Test Ping Procedure", "Some test text")).RawRpcResult);
		}

		[Test]
		public void PatientDataHandlerFaultsCarryItsError()
		{
			// A numeric id reaches the handler's data access, and the test expects its
			// SqlException type to come back as a server fault.
			FaultInfo fault = ((RpcFaultMessage)SendRpc("VBECS PATIENT ABO RH", "12345")).FaultInfo;
			Assert.AreEqual(FaultCode.Server, fault.FaultCode);
			Assert.AreEqual("System.Data.SqlClient.SqlException", fault.ErrorType);

			// An empty id is expected to fail on an argument check instead, with the parameter
			// name in the message.
			fault = ((RpcFaultMessage)SendRpc("VBECS PATIENT ABO RH", string.Empty)).FaultInfo;
			Assert.AreEqual("System.ArgumentNullException", fault.ErrorType);
			StringAssert.Contains("vistaPatientId", fault.ErrorMessage);
		}

		[Test]
		public void UnknownRpcGetsAFault()
		{
			FaultInfo fault = ((RpcFaultMessage)SendRpc("VBECS NO SUCH RPC", "1")).FaultInfo;
			Assert.AreEqual(FaultCode.Client, fault.FaultCode);
			Assert.AreEqual("VBECS NO SUCH RPC", fault.FaultActor);
		}

		[Test]
		public void SystemRequestsAreAnsweredAndCloseSocketCloses()
		{
			Assert.AreEqual(ResponseStatus.Success, ((VistALinkHeartbeatResponseMessage)Send(new VistALinkHeartbeatRequestMessage().ToXmlByteArray())).ResponseStatus);
			// A truncated, unparseable request gets a fault reply rather than a dropped
			// connection, so the next send on the same socket still works.
			Assert.IsInstanceOf<VistALinkFaultMessage>(Send(GlobalConfig.NetworkMessageEncoding.GetBytes("<VistaLink")));
			Assert.IsInstanceOf<VistALinkCloseSocketResponseMessage>(Send(new VistALinkCloseSocketRequestMessage().ToXmlByteArray()));
			// After the close-socket reply the server ends the connection, so a read returns -1
			// for end of stream.
			Assert.AreEqual(-1, _client.GetStream().ReadByte());
		}
	}
}
