/*
 * Opens a single TCP connection to a host given either by name or by IP address and port, and
 * tracks its state in a private enum under a lock on the instance. Connect builds the TcpClient
 * and its stream, turns socket and IO failures into a general network error, and tears everything
 * down on any failure. Disconnect closes the timer, client and stream, then clears every field.
 * Dispose and Close both disconnect, while the finalizer only clears the fields. The class sends
 * and reads no data itself.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
namespace renrelio.vbecs.DAL.HL7AL
{
    public class HL7TestConnection : IDisposable
    {
        #region Constructors
        public HL7TestConnection(string hostName, int portNumber)
        {
            // The reset runs first because it clears _hostName, _ipAddress and _portNumber;
            // storing the endpoint before it would leave them null and zero.
            ResetConnectionStateVars();
            _hostName = hostName;
            _portNumber = portNumber;
        }

        /// <summary>
        /// With this overload _hostName stays null, which is what makes Connect choose the
        /// IPAddress overload of TcpClient.Connect.
        /// </summary>
        public HL7TestConnection(IPAddress ipAddress, int portNumber)
        {
            ResetConnectionStateVars();
            _ipAddress = ipAddress;
            _portNumber = portNumber;
        }
        #endregion Constructors

        #region IDisposable Support

        #region Destructor
        ~HL7TestConnection()
        {
            // Passing false skips Disconnect, so the client and stream objects are not touched
            // from the finalizer; only the fields are cleared.
            Dispose(false);
        }
        #endregion Destructor

        #region Dispose
        /// <summary>
        /// Suppresses finalization first, then closes the connection through Dispose(true).
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        public void Close()
        {
            // Disconnect runs again inside Dispose; the second pass finds the fields already null
            // and skips their Close calls.
            this.Disconnect();
            this.Dispose();
        }

        private void Dispose(bool disposing)
        {
            // Monitor locks are reentrant, so the nested locks taken by Disconnect and
            // SetConnectionState on the same thread do not block here.
            lock (this)
            {
                if (disposing)
                    this.Disconnect();

                ResetConnectionStateVars();
            }
        }
        #endregion Dispose

        #endregion IDisposable Support

        #region Private Functions

        #region Connect
        public void Connect()
        {
            lock (this)
            {
                // Only the Connected state is rejected; the lock keeps a second caller out while
                // this one is still in Connecting.
                if (this.IsConnected)
                    throw new InvalidOperationException("InvalidOperationException");

                try
                {
                    this.SetConnectionState(ConnectionState.Connecting);
                    _client = new TcpClient();
                    // These are in milliseconds and govern later reads and writes on the stream,
                    // not the Connect call itself.
                    _client.SendTimeout = 10;
                    _client.ReceiveTimeout = 10;
                    // now that the socket is set up, will use the synchronous versions that throw exceptions if communication errors
                    if (_hostName != null)
                        _client.Connect(_hostName, _portNumber);
                    else
                        _client.Connect(_ipAddress, _portNumber);
                    _stream = _client.GetStream();

                }
                catch (SocketException ex)
                {
                    // Disconnect also clears the stored host, address and port along with the
                    // client.
                    this.Disconnect();
                    //The receive or send timed out or there was a general network error,
                    //this is most likely to occur if the server does not exist or is not
                    //responding.
                    throw new Exception("GeneralNetworkError", ex);
                }
                catch (IOException ex)
                {
                    this.Disconnect();
                    //The receive or send timed out or there was a general network error,
                    //this is most often to occur if the server does not export or is not
                    //responding.
                    //Inner exception is ususally a SocketException
                    if (ex.InnerException is SocketException)
                        throw new Exception("GeneralNetworkError", ex);
                    else
                        throw ex.InnerException;
                }
                catch
                {
                    this.Disconnect();
                    throw;
                }

                // Connected is set only after the stream was obtained, so IsConnected stays false
                // on every failing path.
                this.SetConnectionState(ConnectionState.Connected);
            }
        }
        #endregion Connect

        #region Disconnect
        private void Disconnect()
        {
            lock (this)
            {
                Boolean wasConnected = false;

                try
                {
                    try
                    {
                        wasConnected = this.IsConnected;
                        this.SetConnectionState(ConnectionState.Disconnecting);

                        // The timer is closed in the inner try so that a failure there still lets
                        // the finally close the client and stream.
                        if (_ackTimeoutTimer != null)
                            _ackTimeoutTimer.Close();
                    }
                    finally
                    {
                        // if something was wrong with the connection, the following calls will throw exceptions also, so placing inside ensure(s)
                        if (_client != null)
                            _client.Close();

                        if (_stream != null)
                            _stream.Close();
                    }
                }
                finally
                {
                    // The outer finally leaves the object Disconnected with cleared fields even if
                    // closing the client or stream throws.
                    this.ResetConnectionStateVars();
                }
            }
        }
        #endregion Disconnect

        #region IsConnectedState
        private bool IsConnectedState(ConnectionState state)
        {
            if (state == ConnectionState.Connected)
                return true;
            else
                return false;
        }
        #endregion IsConnectedState

        #region ResetConnectionStateVars
        /// <summary>
        /// Resets the state related variables that track stages of the HLConnection object.
        /// </summary>
        private void ResetConnectionStateVars()
        {
            _client = null;
            _stream = null;
            _ackTimeoutTimer = null;
            _ipAddress = null;
            _hostName = null;
            _portNumber = 0;
            // This replaces the initial Uninitialized value, so a newly built object reports
            // Disconnected.
            this.SetConnectionState(ConnectionState.Disconnected);
        }
        #endregion ResetConnectionStateVars

        #region SetConnectionState
        private void SetConnectionState(ConnectionState connectionStateToSet)
        {
            // Writes the state under the same lock that IsConnected reads it with.
            lock (this)
            {
                ConnectionState prevConnectionState = _connectionState;
                _connectionState = connectionStateToSet;

                bool isConnected = IsConnectedState(connectionStateToSet);
            }
        }
        #endregion SetConnectionState

        #endregion Private Functions

        #region Private Fields
        private enum ConnectionState { Disconnected, Connecting, Connected, Disconnecting, Uninitialized, Reading, Error }
        /// <summary>
        /// Uninitialized holds only until the constructor's reset runs.
        /// </summary>
        private ConnectionState _connectionState = ConnectionState.Uninitialized;
        private VistALink.Client.BlockingTimer _ackTimeoutTimer;
        private TcpClient _client;
        private NetworkStream _stream;
        private IPAddress _ipAddress;
        private string _hostName;
        private int _portNumber;
        #endregion Private Fields

        #region Public Properties
        public bool IsConnected
        {
            get
            {
                lock (this)
                {
                    // True only in the Connected state; Connecting and Disconnecting both read as
                    // false.
                    return (_connectionState == ConnectionState.Connected);
                }
            }
        }
        #endregion Public Properties
    }
}
