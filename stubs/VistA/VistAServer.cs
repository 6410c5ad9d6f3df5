// Stand-in for VistA's VistALink listener (VistA, the hospital system, is not on these machines):
// it answers the VistALink handshake, logon, division selection, demographics, heartbeat, logout
// and close socket, and the RPCs of VBECS.VAL from its own data file (VistAData). It is not VistA.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Timeout = renrelio.vbecs.DAL.VistALink.OpenLibrary.Timeout;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;
using renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages;

namespace VistA
{
	/// <summary>
	/// A TCP server speaking VistALink: each message is XML followed by the EOT byte, and so is
	/// each answer. One thread serves each connection.
	/// </summary>
	public class VistAServer
	{
		private readonly TcpListener _listener;
		private readonly VistAData _data;
		private readonly string _accessCode;
		private readonly string _verifyCode;
		private readonly string _userDuz;
		private readonly VistALinkMessageXmlFactory _factory = new VistALinkMessageXmlFactory(new RpcParameterXmlFactory());

		public VistAServer(IPAddress address, int port, VistAData data, string accessCode, string verifyCode, string userDuz)
		{
			_listener = new TcpListener(address, port);
			_data = data;
			_accessCode = accessCode;
			_verifyCode = verifyCode;
			_userDuz = userDuz;
		}

		/// <summary>
		/// The port it listens on (the one given, or the one the system chose for 0).
		/// </summary>
		public int Port
		{
			get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
		}

		public void Start()
		{
			_listener.Start();
			Thread accept = new Thread(delegate()
			{
				try
				{
					while (true)
					{
						TcpClient client = _listener.AcceptTcpClient();
						new Thread(delegate() { Serve(client); }) { IsBackground = true }.Start();
					}
				}
				catch (SocketException)
				{
					// The listener was stopped.
				}
			});
			accept.IsBackground = true;
			accept.Start();
		}

		public void Stop()
		{
			_listener.Stop();
		}

		private void Serve(TcpClient client)
		{
			Session session = new Session();
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				try
				{
					string request;
					while ((request = ReadToEot(stream)) != null)
					{
						VistALinkMessage answer = Answer(request, session);
						byte[] bytes = answer.ToXmlByteArray();
						stream.Write(bytes, 0, bytes.Length);
						stream.WriteByte(GlobalConfig.EOTByte);
						if (answer is VistALinkCloseSocketResponseMessage)
							return;
					}
				}
				catch (IOException)
				{
					// The client went away.
				}
			}
		}

		private static string ReadToEot(NetworkStream stream)
		{
			MemoryStream buffer = new MemoryStream();
			int b;
			while ((b = stream.ReadByte()) != GlobalConfig.EOTByte)
			{
				if (b < 0)
					return null;
				buffer.WriteByte((byte)b);
			}
			return GlobalConfig.NetworkMessageEncoding.GetString(buffer.ToArray());
		}

		private VistALinkMessage Answer(string requestXml, Session session)
		{
			VistALinkMessage request;
			try
			{
				request = _factory.ParseXmlCreateVistALinkMessage(requestXml);
			}
			catch (VistALinkException e)
			{
				return new VistALinkFaultMessage(new FaultInfo(FaultCode.Client, "Message could not be read", "VistA", "183001", null, e.Message));
			}
			Console.WriteLine("VistA stand-in: " + request.MessageType + (request is RpcRequestMessage ? " " + ((RpcRequestMessage)request).RpcRequest.RpcName : string.Empty));

			if (request is SecuritySetupAndIntroRequestMessage)
				return new SecuritySetupAndIntroResponseMessage(new RemoteServerSetupAndIntroInfo("VISTA STAND-IN", "ROU", "VAH", "NULL", 3, new Timeout(600000), "Stand-in for VistA's VistALink listener."));
			if (request is SecurityLogonRequestMessage)
				return Logon((SecurityLogonRequestMessage)request, session);
			if (request is SecuritySelectDivisionRequestMessage)
			{
				DivisionInfo division = _data.GetDivisions().GetDivisionByIen(((SecuritySelectDivisionRequestMessage)request).DivisionIen);
				if (division == null || session.Duz == null)
					return new SecuritySelectDivisionResponseMessage(ResponseStatus.Failure, "No such division.");
				session.Division = division;
				return new SecuritySelectDivisionResponseMessage(ResponseStatus.Success, null);
			}
			if (request is SecurityGetUserDemographicsRequestMessage && session.Duz != null)
			{
				string name = _data.GetUserName(session.Duz);
				string[] parts = name.Split(',');
				return new SecurityGetUserDemographicsResponseMessage(
					new RemoteUserNameInfo(null, parts.Length > 1 ? parts[1] : null, null, parts[0], null, name, null, name),
					new RemoteUserInfo(session.Duz, "MEDICAL TECHNOLOGIST", "LABORATORY", "ENGLISH", new Timeout(600000)),
					session.Division);
			}
			if (request is VistALinkHeartbeatRequestMessage)
				return new VistALinkHeartbeatResponseMessage(ResponseStatus.Success);
			if (request is SecurityLogoutRequestMessage)
			{
				session.Duz = null;
				return new SecurityLogoutResponseMessage();
			}
			if (request is VistALinkCloseSocketRequestMessage)
				return new VistALinkCloseSocketResponseMessage(ResponseStatus.Success);
			if (request is RpcRequestMessage)
			{
				RpcRequest rpc = ((RpcRequestMessage)request).RpcRequest;
				if (session.Duz == null || session.Division == null)
					return new RpcFaultMessage(new FaultInfo(FaultCode.Client, "Not logged on", rpc.RpcName, "183003", null, "Log on before calling " + rpc.RpcName + "."));
				string result = _data.ExecuteRpc(rpc);
				if (result == null)
					return new RpcFaultMessage(new FaultInfo(FaultCode.Client, "Remote procedure not found", rpc.RpcName, "183002", null, "The RPC '" + rpc.RpcName + "' does not exist."));
				return new RpcResponseMessage(result);
			}
			return new SecurityFaultMessage(new FaultInfo(FaultCode.Client, "Not logged on", "VistA", "183003", null, request.MessageType + " needs a logon."));
		}

		private VistALinkMessage Logon(SecurityLogonRequestMessage logon, Session session)
		{
			// Accepts only the one access/verify pair from the config and gives every logon the
			// one configured DUZ, unlike VistA, which checks the codes against its own user
			// records.
			if (logon.AccessCode.ToString() != _accessCode || logon.VerifyCode.ToString() != _verifyCode)
				return new SecurityLogonFailureResponseMessage("Not a valid ACCESS CODE/VERIFY CODE pair.");

			session.Duz = _userDuz;
			DivisionInfoCollection divisions = _data.GetDivisions();
			session.Division = divisions.DefaultDivisionInfo;
			if (divisions.Count > 1)
			{
				session.Division = null;
				return new SecurityLogonDivisionRequiredResponseMessage(divisions, "Good day.", "Select a division.");
			}
			return new SecurityLogonSuccessResponseMessage("Good day.");
		}

		/// <summary>
		/// Who is logged on in one connection, and in which division.
		/// </summary>
		private class Session
		{
			public string Duz;
			public DivisionInfo Division;
		}
	}
}
