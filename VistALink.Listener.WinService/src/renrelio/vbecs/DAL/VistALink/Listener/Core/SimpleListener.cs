using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using renrelio.vbecs.Common.Log;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;
using renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages;

namespace renrelio.vbecs.DAL.VistALink.Listener.Core
{
	/// <summary>
	/// TCP server of the RPCs VistA sends to VBECS, on the config's listenerIpAddress (empty: every
	/// address) and listenerPortNumber. It reads VistALink messages up to the EOT byte and answers
	/// each on the same connection: an RPC request with its handler's result (from the config's
	/// VistALink RpcList) or an RPC fault, heartbeat and close-socket requests with their
	/// responses (the socket closes after the latter), a message it cannot read with a VistALink
	/// fault. It serves until Stop.
	/// </summary>
	public class SimpleListener
	{
		private readonly ILogger _logger = LogManager.Instance().LoggerLocator.GetLogger(typeof(SimpleListener));
		private readonly VistALinkMessageXmlFactory _messageFactory = new VistALinkMessageXmlFactory(new RpcParameterXmlFactory());
		private readonly List<TcpClient> _clients = new List<TcpClient>();
		private Hashtable _handlers;
		private TcpListener _tcpListener;
		private Thread _acceptThread;

		/// <summary>
		/// Reads the RPC list and starts listening; connections are served on threads of their own.
		/// </summary>
		public void Start()
		{
			_handlers = (Hashtable)ConfigurationManager.GetSection(RpcListConfigSectionHandler.SectionName) ?? new Hashtable();
			string address = ConfigurationManager.AppSettings["listenerIpAddress"];
			_tcpListener = new TcpListener(String.IsNullOrEmpty(address) ? IPAddress.Any : IPAddress.Parse(address),
				Int32.Parse(ConfigurationManager.AppSettings["listenerPortNumber"]));
			_tcpListener.Start();
			_logger.Info(String.Format("VistALink RPC listener listening on {0} with {1} RPCs", _tcpListener.LocalEndpoint, _handlers.Count));

			_acceptThread = new Thread(AcceptConnections);
			_acceptThread.IsBackground = true;
			_acceptThread.Start();
		}

		/// <summary>
		/// Stops listening and closes the open connections.
		/// </summary>
		public void Stop()
		{
			if (_tcpListener == null)
				return;

			_tcpListener.Stop();
			lock (_clients)
			{
				foreach (TcpClient client in _clients)
					client.Close();
				_clients.Clear();
			}
			_acceptThread.Join(5000);
			_logger.Info("VistALink RPC listener stopped");
		}

		private void AcceptConnections()
		{
			try
			{
				while (true)
				{
					TcpClient client = _tcpListener.AcceptTcpClient();
					lock (_clients)
						_clients.Add(client);
					Thread connectionThread = new Thread(delegate() { ServeConnection(client); });
					connectionThread.IsBackground = true;
					connectionThread.Start();
				}
			}
			catch (SocketException)
			{
				// Stop closed the listener.
			}
			catch (ObjectDisposedException)
			{
				// Stop closed the listener.
			}
		}

		private void ServeConnection(TcpClient client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				MemoryStream message = new MemoryStream();
				int current;
				while ((current = stream.ReadByte()) != -1)
				{
					if (current != GlobalConfig.EOTByte)
					{
						message.WriteByte((byte)current);
						continue;
					}

					VistALinkMessage answer = Answer(GlobalConfig.NetworkMessageEncoding.GetString(message.ToArray()));
					message = new MemoryStream();
					byte[] bytes = answer.ToXmlByteArray();
					stream.Write(bytes, 0, bytes.Length);
					stream.WriteByte(GlobalConfig.EOTByte);
					if (answer is VistALinkCloseSocketResponseMessage)
						break;
				}
			}
			catch (IOException)
			{
				// The peer or Stop closed the connection.
			}
			catch (ObjectDisposedException)
			{
				// Stop closed the connection.
			}
			finally
			{
				lock (_clients)
					_clients.Remove(client);
				client.Close();
			}
		}

		/// <summary>
		/// The answer to one message.
		/// </summary>
		private VistALinkMessage Answer(string messageXml)
		{
			VistALinkMessage request;
			try
			{
				request = _messageFactory.ParseXmlCreateVistALinkMessage(messageXml);
			}
			catch (VistALinkException e)
			{
				_logger.Error("VistALink message could not be read", e);
				return new VistALinkFaultMessage(new FaultInfo(FaultCode.Client, "Message could not be read", "VBECS", null, e.GetType().Name, e.Message));
			}

			if (request is RpcRequestMessage)
				return AnswerRpc(((RpcRequestMessage)request).RpcRequest);
			if (request is VistALinkHeartbeatRequestMessage)
				return new VistALinkHeartbeatResponseMessage(ResponseStatus.Success);
			if (request is VistALinkCloseSocketRequestMessage)
				return new VistALinkCloseSocketResponseMessage(ResponseStatus.Success);

			_logger.Error("VistALink message not handled by this listener: " + request.MessageType);
			return new VistALinkFaultMessage(new FaultInfo(FaultCode.Client, "Message not handled", "VBECS", null, null, request.MessageType + " is not handled by this listener."));
		}

		private VistALinkMessage AnswerRpc(RpcRequest request)
		{
			RpcHandler handler = (RpcHandler)_handlers[request.RpcName];
			if (handler == null)
			{
				_logger.Error("Unknown RPC: " + request.RpcName);
				return new RpcFaultMessage(new FaultInfo(FaultCode.Client, "RPC not found", request.RpcName, null, null, "The RPC '" + request.RpcName + "' is not in the listener's RPC list."));
			}

			try
			{
				return new RpcResponseMessage(handler.Invoke(request));
			}
			catch (Exception e)
			{
				_logger.Error("RPC " + request.RpcName + " failed", e);
				return new RpcFaultMessage(new FaultInfo(FaultCode.Server, "RPC failed", request.RpcName, null, e.GetType().FullName, e.Message));
			}
		}
	}
}
