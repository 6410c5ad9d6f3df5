using System;
using System.IO;
using System.Net.Sockets;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;
using renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages;

namespace renrelio.vbecs.DAL.VistALink.Client
{
	/// <summary>
	/// A session with a VistALink server over TCP: setup and intro, logon, division selection,
	/// user demographics, RPCs, heartbeats, logout and close. Each message goes as the XML that
	/// the message classes build, followed by the EOT byte; the answer is read up to the EOT
	/// byte. Faults the server sends come back as the library's exceptions.
	/// </summary>
	public class VistALinkConnection : IDisposable
	{
		private readonly ServerConnectionInfo _server;
		private readonly VistALinkMessageXmlFactory _messageFactory = new VistALinkMessageXmlFactory(new RpcParameterXmlFactory());
		private readonly object _syncRoot = new object();
		private TcpClient _client;
		private NetworkStream _stream;
		private BlockingTimer _heartbeatTimer;
		private bool _isLoggedOn;

		/// <summary>
		/// A connection to the given server; nothing is opened until <see cref="Connect"/>.
		/// </summary>
		public VistALinkConnection(ServerConnectionInfo server)
		{
			if(server == null)
				throw new ArgumentNullException("server");

			_server = server;
		}

		/// <summary>
		/// True once a logon has succeeded on the open socket.
		/// </summary>
		public bool IsLoggedOn
		{
			get
			{
				lock(_syncRoot)
					return _client != null && _isLoggedOn;
			}
		}

		/// <summary>
		/// Opens the socket and asks for the server's setup and intro text. Heartbeats then go
		/// at half the timeout the server gives.
		/// </summary>
		public RemoteServerSetupAndIntroInfo Connect()
		{
			lock(_syncRoot)
			{
				if(_client != null)
					throw new InvalidOperationException(SR.Exceptions.VistALinkConnectionAlreadyOpen());

				try
				{
					_client = new TcpClient();
					_client.Connect(_server.IPAddress, _server.PortNumber);
					_stream = _client.GetStream();
				}
				catch(SocketException e)
				{
					CloseSocket();
					throw new VistALinkNetworkErrorException(SR.Exceptions.VistALinkServerNotReachable(_server.IPAddress, _server.PortNumber), e);
				}

				RemoteServerSetupAndIntroInfo info = Exchange<SecuritySetupAndIntroResponseMessage>(new SecuritySetupAndIntroRequestMessage(), null).ServerSetupAndIntroInfo;
				_heartbeatTimer = new BlockingTimer(SendHeartbeat, Math.Max(1000, info.Timeout.ToInt32Milliseconds() / 2));
				return info;
			}
		}

		/// <summary>
		/// Logs on with the access and verify codes. Where the server asks for a division, the
		/// one of the given number is chosen, else the server's default. A refused logon ends in
		/// a <see cref="VistALinkException"/> with the server's message.
		/// </summary>
		public void Logon(VistASecurityCode accessCode, VistASecurityCode verifyCode, string divisionNumber)
		{
			lock(_syncRoot)
			{
				BaseResponseMessage reply = Exchange<BaseResponseMessage>(new SecurityLogonRequestMessage(accessCode, verifyCode, false), null);

				SecurityLogonDivisionRequiredResponseMessage divisionRequired = reply as SecurityLogonDivisionRequiredResponseMessage;
				if(divisionRequired != null)
				{
					SelectDivision(divisionRequired.Divisions, divisionNumber);
				}
				else if(!(reply is SecurityLogonSuccessResponseMessage))
				{
					string message = reply is SecuritySimpleResponseMessage ? ((SecuritySimpleResponseMessage)reply).Message : ((SecurityPartialSuccessResponseMessage)reply).Message;
					throw new VistALinkException(SR.Exceptions.VistALinkLogonRefused(message));
				}

				_isLoggedOn = true;
			}
		}

		/// <summary>
		/// The logged-on user's name, details and division as the server has them.
		/// </summary>
		public SecurityGetUserDemographicsResponseMessage GetUserDemographics()
		{
			lock(_syncRoot)
				return Exchange<SecurityGetUserDemographicsResponseMessage>(new SecurityGetUserDemographicsRequestMessage(), null);
		}

		/// <summary>
		/// Runs the RPC and returns its result text. The answer is awaited for the request's own
		/// timeout; past it the connection is closed and a <see cref="VistALinkClientRPCException"/>
		/// is thrown.
		/// </summary>
		public string ExecuteRpc(RpcRequest request)
		{
			if(request == null)
				throw new ArgumentNullException("request");

			lock(_syncRoot)
				return Exchange<RpcResponseMessage>(new RpcRequestMessage(request), request.RpcTimeout).RawRpcResult;
		}

		/// <summary>
		/// The heartbeat timer's call: tells the server the client is still there, unless the
		/// connection is busy with another message (which tells it as much). A failed heartbeat
		/// leaves the connection closed.
		/// </summary>
		private void SendHeartbeat(object state)
		{
			if(!System.Threading.Monitor.TryEnter(_syncRoot))
				return;
			try
			{
				if(_client != null)
					Exchange<VistALinkHeartbeatResponseMessage>(new VistALinkHeartbeatRequestMessage(), null);
			}
			catch(VistALinkException)
			{
			}
			finally
			{
				System.Threading.Monitor.Exit(_syncRoot);
			}
		}

		/// <summary>
		/// Logs out where logged on, asks the server to close the socket and closes it. Errors on
		/// the way are not reported: the socket is closed all the same.
		/// </summary>
		public void Close()
		{
			lock(_syncRoot)
			{
				try
				{
					if(_client != null && _isLoggedOn)
						Exchange<SecurityLogoutResponseMessage>(new SecurityLogoutRequestMessage(), null);
					if(_client != null)
						Exchange<VistALinkCloseSocketResponseMessage>(new VistALinkCloseSocketRequestMessage(), null);
				}
				catch(VistALinkException)
				{
				}
				finally
				{
					CloseSocket();
				}
			}
		}

		/// <summary>
		/// Same as <see cref="Close"/>.
		/// </summary>
		public void Dispose()
		{
			Close();
		}

		private void SelectDivision(DivisionInfoCollection divisions, string divisionNumber)
		{
			DivisionInfo division = divisions.DefaultDivisionInfo;
			foreach(string ien in divisions)
			{
				if(divisions.GetDivisionByIen(ien).Number == divisionNumber)
					division = divisions.GetDivisionByIen(ien);
			}
			if(division == null)
				throw new VistALinkException(SR.Exceptions.VistALinkDivisionNotOffered(divisionNumber));

			SecuritySelectDivisionResponseMessage reply = Exchange<SecuritySelectDivisionResponseMessage>(new SecuritySelectDivisionRequestMessage(division.Ien), null);
			if(reply.ResponseStatus != ResponseStatus.Success)
				throw new VistALinkException(SR.Exceptions.VistALinkLogonRefused(reply.Message));
		}

		/// <summary>
		/// Sends the message and reads its answer, which must be of the expected type or a fault.
		/// </summary>
		private T Exchange<T>(VistALinkMessage request, Timeout timeout) where T : VistALinkMessage
		{
			if(_client == null)
				throw new VistALinkNetworkErrorException(SR.Exceptions.VistALinkConnectionNotOpen(), null);

			string replyXml;
			try
			{
				_client.ReceiveTimeout = (timeout ?? GlobalConfig.DefaultRpcRequestTimeout).ToInt32Milliseconds();
				byte[] message = request.ToXmlByteArray();
				_stream.Write(message, 0, message.Length);
				_stream.WriteByte(GlobalConfig.EOTByte);
				replyXml = ReadToEot();
			}
			catch(IOException e)
			{
				CloseSocket();
				SocketException socketError = e.InnerException as SocketException;
				// The receive timeout: TimedOut on Windows, WouldBlock under Mono on Linux.
				if(socketError != null && (socketError.SocketErrorCode == SocketError.TimedOut || socketError.SocketErrorCode == SocketError.WouldBlock))
					throw new VistALinkClientRPCException(SR.Exceptions.VistALinkAnswerTimedOut(request.MessageType), e);
				throw new VistALinkNetworkErrorException(SR.Exceptions.VistALinkConnectionLost(_server.IPAddress, _server.PortNumber), e);
			}

			VistALinkMessage reply = _messageFactory.ParseXmlCreateVistALinkMessage(replyXml);
			if(reply is RpcFaultMessage)
				throw new RpcFaultException(((RpcFaultMessage)reply).FaultInfo);
			if(reply is BaseFaultMessage)
				throw new VistALinkFaultException(((BaseFaultMessage)reply).FaultInfo);
			if(!(reply is T))
				throw new VistALinkException(SR.Exceptions.VistALinkUnexpectedAnswer(reply.MessageType, request.MessageType));

			return (T)reply;
		}

		private string ReadToEot()
		{
			MemoryStream reply = new MemoryStream();
			int b;
			while((b = _stream.ReadByte()) != GlobalConfig.EOTByte)
			{
				if(b < 0)
					throw new IOException(SR.Exceptions.VistALinkConnectionLost(_server.IPAddress, _server.PortNumber));
				reply.WriteByte((byte)b);
			}
			return GlobalConfig.NetworkMessageEncoding.GetString(reply.ToArray());
		}

		private void CloseSocket()
		{
			if(_heartbeatTimer != null)
				_heartbeatTimer.Close();
			if(_client != null)
				_client.Close();

			_heartbeatTimer = null;
			_client = null;
			_stream = null;
			_isLoggedOn = false;
		}
	}
}
