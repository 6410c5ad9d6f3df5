using System;
using renrelio.vbecs.DAL.HL7.OpenLibrary;
using renrelio.vbecs.DAL.HL7.OpenLibrary.Messages;
using ApplicationServicesEM = renrelio.vbecs.ExceptionManagement; 

namespace renrelio.vbecs.DAL.HL7AL
{
	/// <summary>
	/// Base class for brokers that connect to Vista via HL7
	/// (HL7 broker classes derive from HL7Broker)
	/// </summary>
	public abstract class HL7Broker : IDisposable
	{
		#region Private Members
		private bool _isLoggedOn = false;
		private HL7ClientConnection _hl7Connection = null;
		private HL7Interface _cachedInterfaceConnectionInfo = null;
		#endregion

		#region Construction/Finalization
		/// <summary>
		/// HL7Broker constructor.
		/// </summary>
		protected HL7Broker()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Connects to the Vista HL7 Interface.
		/// </summary>
		/// <param name="interfaceConnectionInfo">HL7 Interface for the Vista system to connect to.</param>
		private void Connect(HL7Interface interfaceConnectionInfo)
		{
			if (interfaceConnectionInfo == null)
				throw new ArgumentNullException("interfaceConnectionInfo");
				
			try
			{
				// On any failure the half-made connection is closed and nulled, so IsLoggedOn
				// stays false and Logon can be tried again.
				_hl7Connection = new HL7ClientConnection(interfaceConnectionInfo);
				_hl7Connection.Connect();
			}
			catch
			{
				this.Close();
				throw;
			}
		}

		/// <summary>
		/// Connects and logs on.  Throws exceptions.
		/// </summary>
		public bool Logon(HL7Interface interfaceConnectionInfo)
		{
			if (interfaceConnectionInfo == null)
				throw new ArgumentNullException("interfaceConnectionInfo");

			return this.ConnectAndLogon(interfaceConnectionInfo);
		}

		/// <summary>
		/// Connects and logs on.
		/// </summary>
		private bool ConnectAndLogon(HL7Interface interfaceConnectionInfo)
		{
			// Logons on one broker are serialised. A second Logon while connected throws rather
			// than replacing the live connection.
			lock(this)
			{
				if (this.IsLoggedOn)
					throw new InvalidOperationException("Already Connected");

				// This is cached before connecting, so it keeps the last attempted interface even
				// if Connect throws.
				_cachedInterfaceConnectionInfo = interfaceConnectionInfo;

				this.Connect(interfaceConnectionInfo);
				_isLoggedOn = true;
				return _isLoggedOn;
			}
		}

		/// <summary>
		/// Main method for all HL7 broker classes - calls Vista, returns the result.
		/// </summary>
		/// <param name="message">The message to send to the system</param>
		/// <returns>A message of type HL7ProtocolMessage.</returns>
		public HL7ProtocolMessage ExecuteHL7Send(HL7ProtocolMessage message)
		{
			if (message == null)
				throw new ArgumentNullException("message");
			// A successful Logon must come first. Once Close has run, the connection is null and
			// this call throws NullReferenceException.
			return _hl7Connection.SendReceiveMessage(message);
		}
		#endregion

		#region Close
		/// <summary>
		/// Perform cleanup tasks after client code is done using the broker
		/// and, therefore, a disconnect from Vista needs to happen.
		/// </summary>
		public void Close()
		{
			try
			{
				if (_hl7Connection != null)
					_hl7Connection.Close();
			}
			finally
			{
				// The connection is nulled in finally so the broker reports logged off even if
				// closing throws.
				_hl7Connection = null;
			}
		}

		/// <summary>
		/// Closes the connection and returns false.
		/// </summary>
		private bool CloseAndReturnFalse()
		{
			this.Close();
			return false;
		}

		#endregion

		#region Properties
		/// <summary>
		/// Indicates whether or not the broker has open connections to VistA,
		/// i.e., is in a logged on state.
		/// </summary>
		public bool IsLoggedOn
		{
			get
			{
				// The logged-on state follows the connection object, not _isLoggedOn.
				return (_hl7Connection != null);
			}
		}

		/// <summary>
		/// Get the Vista HL7 Interface being used by this broker
		/// </summary>
		public HL7Interface InterfaceConnectionInfo
		{
			get
			{
				if (!IsLoggedOn)
					return null;
				else
					return _hl7Connection.InterfaceConnectionInfo;
			}
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Ensures finalization of Dispose method
		/// </summary>
		~HL7Broker()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Calls the overloaded Dispose
		/// </summary>
		public void Dispose()
		{
			// Takes this object off the finalization queue and prevents finalization code for this object from executing twice.
			GC.SuppressFinalize(this);
			//Actual Dispose
			Dispose(true);
		}

		///<summary>
		///Disposes resources used by HL7Broker Object
		///<param name="disposing">Controls disposal of reources by Dispose and finalization.</param>
		///</summary>
		private void Dispose(bool disposing)
		{
			lock (this)
			{
				try
				{
					// The finalizer path touches nothing, because the connection may already have
					// been finalized.
					if (!disposing)
						return;			//don't bother if already doing this on the finalize thread.
					//Release connection to server.
					if (_isLoggedOn)
					{
						_isLoggedOn = false;
						this.Close();
					}

					if (_hl7Connection != null)
					{			
						_hl7Connection.Close();
					}
				}
				finally 
				{
					_isLoggedOn = false;
					_hl7Connection = null;
				}
			}
		}
		#endregion
	}
}
