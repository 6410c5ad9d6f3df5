using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Log;
using renrelio.vbecs.DAL.HL7.OpenLibrary;
using renrelio.vbecs.DAL.HL7.OpenLibrary.Messages;
using renrelio.vbecs.DAL.HL7.Parsers;
using renrelio.vbecs.DAL.HL7AL;

namespace renrelio.vbecs.DAL.HL7.Listener.Core
{
    /// <summary>
    /// TCP listener of one HL7 interface. It accepts connections on the interface's VBECS address
    /// and port, reads MLLP frames (0x0B, message, 0x1C 0x0D), hands each message to the parser of
    /// the interface and writes the answer back in a frame on the same connection, until Stop.
    /// The service monitor's ping (a message without a message type) is echoed unframed.
    /// </summary>
    public class SimpleListener
    {
        private const byte START_BLOCK = 0x0B;
        private const byte END_BLOCK = 0x1C;
        private const byte CARRIAGE_RETURN = 0x0D;

        private static readonly Encoding MessageEncoding = Encoding.ASCII;

        private readonly ILogger _logger = LogManager.Instance().LoggerLocator.GetLogger(typeof(SimpleListener));
        private readonly HL7Interface _interface;
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private TcpListener _tcpListener;
        private Thread _acceptThread;

        public SimpleListener(HL7Interface hl7Interface)
        {
            if (hl7Interface == null)
            {
                throw new ArgumentNullException("hl7Interface");
            }

            _interface = hl7Interface;
        }

        public HL7Interface Interface
        {
            get { return _interface; }
        }

        /// <summary>
        /// The port listened on; meaningful once started (a configured port of 0 takes a free one).
        /// </summary>
        public int Port
        {
            get { return ((IPEndPoint)_tcpListener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// Starts listening; connections are served on threads of their own.
        /// </summary>
        public void Start()
        {
            IPAddress address = _interface.VbecsIPAddress == null ? IPAddress.Any : IPAddress.Parse(_interface.VbecsIPAddress);
            _tcpListener = new TcpListener(address, _interface.VbecsPortNumber);
            _tcpListener.Start();
            _logger.Info(String.Format("{0} interface listening on {1}", _interface.InterfaceName, _tcpListener.LocalEndpoint));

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
            {
                return;
            }

            _tcpListener.Stop();
            lock (_clients)
            {
                foreach (TcpClient client in _clients)
                {
                    client.Close();
                }
                _clients.Clear();
            }
            _acceptThread.Join(5000);
            _logger.Info(String.Format("{0} interface stopped", _interface.InterfaceName));
        }

        private void AcceptConnections()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _tcpListener.AcceptTcpClient();
                    lock (_clients)
                    {
                        _clients.Add(client);
                    }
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

        /// <summary>
        /// Answers each framed message of the connection until it closes.
        /// </summary>
        private void ServeConnection(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                MemoryStream frame = null;
                int current;
                int previous = -1;
                while ((current = stream.ReadByte()) != -1)
                {
                    if (current == START_BLOCK)
                    {
                        frame = new MemoryStream();
                    }
                    else if (frame != null && previous == END_BLOCK && current == CARRIAGE_RETURN)
                    {
                        byte[] message = frame.ToArray();
                        string text = MessageEncoding.GetString(message, 0, message.Length - 1);
                        if (IsPing(text))
                        {
                            // The service monitor's ping is answered with its own text, unframed.
                            stream.Write(message, 0, message.Length - 1);
                        }
                        else
                        {
                            byte[] answer = MessageEncoding.GetBytes(ProcessMessage(text).Message);
                            stream.WriteByte(START_BLOCK);
                            stream.Write(answer, 0, answer.Length);
                            stream.WriteByte(END_BLOCK);
                            stream.WriteByte(CARRIAGE_RETURN);
                        }
                        frame = null;
                    }
                    else if (frame != null)
                    {
                        frame.WriteByte((byte)current);
                    }
                    previous = current;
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
            catch (Exception e)
            {
                // A message that cannot even be acknowledged ends its connection.
                _logger.Error(_interface.InterfaceName + " interface: connection closed after an unanswerable message", e);
            }
            finally
            {
                lock (_clients)
                {
                    _clients.Remove(client);
                }
                client.Close();
            }
        }

        /// <summary>
        /// Whether the message is the service monitor's ping: an MSH segment without a message
        /// type (MSH-9).
        /// </summary>
        private static bool IsPing(string message)
        {
            if (!message.StartsWith("MSH") || message.Length < 4)
            {
                return false;
            }
            string[] fields = message.Split('\r')[0].Split(message[3]);
            return fields.Length < 9 || fields[8].Length == 0;
        }

        /// <summary>
        /// The answer of the interface's parser to a message; a message that cannot be handled is
        /// answered with an AE acknowledgment naming the error.
        /// </summary>
        protected virtual HL7ProtocolMessage ProcessMessage(string message)
        {
            try
            {
                switch ((InterfaceName)Enum.Parse(typeof(InterfaceName), _interface.InterfaceName))
                {
                    case InterfaceName.PT_MERGE:
                        return new PatientMergeHL7Parser().ParseHL7Message(_interface, message);
                    case InterfaceName.PT_UPDATE:
                        return new PatientUpdateHL7Parser().ParseHL7Message(_interface, message);
                    case InterfaceName.CPRS:
                        HL7OmgMessage order = new HL7OmgMessage(message);
                        if (order.OrderControlCode == "PR")
                        {
                            return new CprsProcessPreviousLabResults(order).ProcessPreviousResults();
                        }
                        throw new HL7Exception("Order control code '" + order.OrderControlCode + "' is not handled by this listener.");
                    default:
                        throw new HL7Exception("No parser serves the " + _interface.InterfaceName + " interface.");
                }
            }
            catch (Exception e)
            {
                string errorText = HL7Utility.GetInnerExceptionFromException(e);
                _logger.Error(_interface.InterfaceName + " interface: " + errorText, e);
                return HL7AckMessage.BuildAckMessage(message, AckCodes.Error, errorText.Split('\r', '\n')[0]);
            }
        }
    }
}
