/*
 * Provides two network checks and an email sender for the monitor. ListenerConnection opens a TCP
 * connection to a listener. It then either sends framed HL7 text and expects the same text back,
 * or sends a VistALink RPC request and expects the reply to contain the request's test string.
 * Each ping closes its connection when it finishes, so RegisterConnection must be called again
 * before every ping. Email sends a plain-text, high-priority message through the SMTP server named
 * in appSettings. Settings are read once, when each class is first used.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;
using renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages;

namespace renrelio.vbecs.WinService.VbecsServiceMonitor
{
    /// <summary>
    /// Holds nothing but the nested ListenerConnection and Email classes.
    /// </summary>
    public sealed class NetworkHelper
    {
        /// <summary>
        /// Each ping disconnects in its finally block, so one instance can be reused by calling
        /// RegisterConnection before the next ping.
        /// </summary>
        public sealed class ListenerConnection : IDisposable
        {
            #region Fields

            #region Private Static

            //-----------------------------------
            // Private Static
            //-----------------------------------

            private static string _forciblyClosed = "An existing connection was forcibly closed by the remote host";

            /// <summary>
            /// Parses the XML reply of the VistA ping back into a message object.
            /// </summary>
            private static readonly VistALinkMessageXmlFactory _messageFactory = new VistALinkMessageXmlFactory(new RpcParameterXmlFactory());

            /// <summary>
            /// Read once from appSettings when the type is first used.
            /// </summary>
            private static string _emailRecipients = Convert.ToString(ConfigurationSettings.AppSettings["EmailRecipients"]);
            private static string _emailSender = Convert.ToString(ConfigurationSettings.AppSettings["EmailSender"]);
            /// <summary>
            /// Prefix of the HL7 ping text; each ping appends the current time to it.
            /// </summary>
            private static string _pingMessageBase = Convert.ToString(ConfigurationSettings.AppSettings["PingMessageBase"]);
            private static string _smtpserver = Convert.ToString(ConfigurationSettings.AppSettings["SmtpServer"]);

            private static string _testVistaMessage = "Some test text";
            /// <summary>
            /// The VistA ping names a remote procedure, passes the test text as its only parameter,
            /// and succeeds when that text appears in the reply.
            /// </summary>
            private static RpcRequest _vistaTestRequest = new RpcRequest("Unit Test Ping Procedure", "Unit Test Security Context");

            private static RpcRequestMessage _vistaTestRequestMessage;

            /// <summary>
            /// Runs once before first use: it adds the text as parameter 1 and builds the request
            /// message that every VistA ping reuses.
            /// </summary>
            static ListenerConnection()
            {
                _vistaTestRequest.Parameters.Add(new RpcStringParameter(1, _testVistaMessage));
                _vistaTestRequestMessage = new RpcRequestMessage(_vistaTestRequest);
            }
            #endregion

            #region Private Instance

            //-----------------------------------
            // Private Instance
            //-----------------------------------
            private bool disposed;

            /// <summary>
            /// Set by RegisterConnection and cleared by Disconnect after every ping or on Dispose.
            /// </summary>
            private TcpClient _client;
            private NetworkStream _stream;
            private MemoryStream _memoryStream;

            #endregion

            #endregion

            #region Constructors

            public ListenerConnection()
            {
            }
            #endregion

            #region Public Methods

            /// <summary>
            /// NoDelay sends small writes without Nagle buffering, and SendTimeout is in
            /// milliseconds; a failed Connect throws to the caller, and the retry loop catches it.
            /// </summary>
            public void RegisterConnection(IPAddress address, int port)
            {
                _client = new TcpClient();
                _client.NoDelay = true;
                _client.SendTimeout = 2;
                _client.Connect(address, port);
                _stream = _client.GetStream();
            }

            /// <summary>
            /// The fields are cleared in finally, so even a failing Close leaves the instance ready
            /// for a new RegisterConnection.
            /// </summary>
            private void Disconnect()
            {
                #region Close all resources and/or streams
                try
                {
                    if (_client != null)
                        _client.Close();
                    if (_stream != null)
                        _stream.Close();
                    if (_memoryStream != null)
                        _memoryStream.Close();
                }
                finally
                {
                    DisposeConnectionVariables();
                }
                #endregion
            }

            private void DisposeConnectionVariables()
            {
                _client = null;
                _stream = null;
                _memoryStream = null;
            }

            #region to byte array functions
            private static Byte[] ToByteArray(string pingMessage)
            {
                return ToByteArray(pingMessage, System.Xml.Formatting.None);
            }

            /// <summary>
            /// Produces one start byte, the ASCII text, one end byte and a carriage return, so a
            /// 10-character message becomes 13 bytes.
            /// </summary>
            private static Byte[] ToByteArray(string pingMessage, System.Xml.Formatting format)
            {
                MemoryStream mStream = new MemoryStream();
                StreamWriter strWriter = new StreamWriter(mStream, System.Text.Encoding.ASCII);
                strWriter.Write("\u000B");		                        // Start of text.
                strWriter.Write(pingMessage);						        // The actual body of the HL7 message.
                strWriter.Write("\u001C");		                        // End of text.
                strWriter.Write("\r");								    // Carriage return.
                strWriter.Flush();

                // Closing the writer also closes mStream, but ToArray still works on a closed
                // MemoryStream.
                strWriter.Close();
                return mStream.ToArray();
            }
            #endregion

            /// <summary>
            /// Sends the framed ping and reads one buffer the same length as the bytes sent; it
            /// returns true when the reply begins with the unframed ping text.
            /// </summary>
            public bool PingHL7Listener()
            {
                bool foundText = false;
                try
                {
                    // The appended time makes each ping's text different, so a reply left over
                    // from an earlier ping does not match.
                    string pingMessage = _pingMessageBase + DateTime.Now.ToLongTimeString();
                    System.Text.StringBuilder responseData = new System.Text.StringBuilder();

                    Byte[] bytes = ToByteArray(pingMessage);
                    _stream = _client.GetStream();

                    if (_stream.CanWrite)
                    {
                        _stream.Write(bytes, 0, bytes.Length);
                    }
                    else
                        foundText = false;

                    if (_stream.CanRead)
                    {

                        bytes = new Byte[bytes.Length];
                        _stream.Read(bytes, 0, bytes.Length);

                        responseData.Append(System.Text.Encoding.ASCII.GetChars(bytes));
                        // Compares the first pingMessage.Length characters of the reply with the
                        // text sent; for a text of "PING 10:00:00", the reply must start with
                        // exactly those 13 characters.
                        if (responseData.ToString().Substring(0, pingMessage.Length) == pingMessage)
                        {
                            foundText = true;
                        }
                    }
                    else
                        foundText = false;
                }
                catch (IOException ioEx)
                {
                    // An IOException whose text contains the forcibly-closed message counts as a
                    // successful ping; any other IOException propagates after Disconnect runs.
                    if (ioEx.ToString().IndexOf(_forciblyClosed) > -1)
                        foundText = true;
                    else throw;
                }
                finally
                {
                    // The connection is closed even on success, so the next ping needs a fresh
                    // RegisterConnection.
                    Disconnect();
                }

                return foundText;
            }

            /// <summary>
            /// Writes the request XML and then the end-of-transmission byte, reads until a read
            /// ends with that byte, and reports whether the parsed reply contains the test text.
            /// </summary>
            public bool PingVistAListener()
            {
                bool foundText = false;

                try
                {
                    Byte[] bytes = _vistaTestRequestMessage.ToXmlByteArray();
                    _stream.Write(bytes, 0, bytes.Length);
                    _stream.WriteByte(GlobalConfig.EOTByte);

                    // Replies are read in 8192-byte chunks and collected in the memory stream
                    // until the terminator arrives.
                    Byte[] responseData = new Byte[8192];

                    //Instantiate a new storage stream, because the number of bytes to be returned is unknown.
                    _memoryStream = new MemoryStream(responseData.Length);

                    int bytesRead;
                    while (true)
                    {
                        // Only the last byte of each chunk is checked, so the terminator counts
                        // only when it ends a read.
                        bytesRead = _stream.Read(responseData, 0, responseData.Length);
                        //Has the server sent the EOT (0x04)?
                        if (responseData[bytesRead - 1] == GlobalConfig.EOTByte)
                        {	//Yes, then copy everything left excluding the EOT and leave loop.
                            _memoryStream.Write(responseData, 0, bytesRead - 1);
                            break;
                        }
                        else
                        {  //No, write the bytes.
                            _memoryStream.Write(responseData, 0, bytesRead);
                        }
                    }

                    //Read the memory stream into an RPC Response message.
                    VistALinkMessage response = _messageFactory.ParseXmlCreateVistALinkMessage(GlobalConfig.NetworkMessageEncoding.GetString(_memoryStream.ToArray()));

                    // The search runs on the re-serialised reply, so the test text may appear
                    // anywhere in it.
                    foundText = (response.ToXmlString().IndexOf(_testVistaMessage) != -1);
                }
                finally
                {
                    Disconnect();
                }
                return foundText;
            }

            /// <summary>
            /// The disposed flag makes Disconnect run at most once through Dispose, and an explicit
            /// call suppresses the finalizer.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);

                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (!this.disposed)
                {
                    Disconnect();
                }

                this.disposed = true;
            }

            /// <summary>
            /// Runs when Dispose was never called, and still reaches Disconnect in that case.
            /// </summary>
            ~ListenerConnection()
            {
                Dispose(false);
            }
            #endregion
        }

        #region Email Class

        /// <summary>
        /// Static helper whose settings load once on first use.
        /// </summary>
        public sealed class Email
        {
            #region Fields

            private static bool _emailNotification = Convert.ToBoolean(ConfigurationSettings.AppSettings["EmailNotificationRequested"]);
            private static string _emailRecipients = Convert.ToString(ConfigurationSettings.AppSettings["EmailRecipients"]);
            private static string _emailSender = Convert.ToString(ConfigurationSettings.AppSettings["EmailSender"]);
            private static string _pingMessageBase = Convert.ToString(ConfigurationSettings.AppSettings["PingMessageBase"]);
            private static string _smtpserver = Convert.ToString(ConfigurationSettings.AppSettings["SmtpServer"]);

            #endregion

            #region Properties

            /// <summary>
            /// Reflects the EmailNotificationRequested setting; Convert.ToBoolean turns a missing
            /// setting into false.
            /// </summary>
            public static bool NotificationRequested
            {
                get { return _emailNotification; }
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// System.Web.Mail keeps the SMTP server in a static property, so it is set here before
            /// each send.
            /// </summary>
            public static void SendMessage(string subject, string message)
            {
                System.Web.Mail.MailMessage MM = new System.Web.Mail.MailMessage();
                MM.From = _emailSender;
                MM.To = _emailRecipients;
                MM.Subject = subject;
                MM.Body = message;
                MM.BodyFormat = System.Web.Mail.MailFormat.Text;
                MM.Priority = System.Web.Mail.MailPriority.High;

                // Send email using SMTP protocol
                System.Web.Mail.SmtpMail.SmtpServer = _smtpserver;

                try
                {
                    System.Web.Mail.SmtpMail.Send(MM);
                }
                catch (Exception ex)
                {
                    // The new message is built only from the inner exceptions, one per line,
                    // without the outermost message: an error wrapping A, which wraps B, gives
                    // "A\nB\n", and an error with no inner exception gives an empty message.
                    string errMsg = string.Empty;
                    Exception tempEx = ex;
                    while (tempEx != null && tempEx.InnerException != null)
                    {
                        tempEx = tempEx.InnerException;
                        errMsg += tempEx.Message + "\n";
                    }
                    throw new Exception(errMsg);
                }


            }

            #endregion
        }
        #endregion
    }
}
