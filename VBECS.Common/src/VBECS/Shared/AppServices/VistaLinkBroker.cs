using System;
using System.Configuration;
using System.Reflection;
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Log;
using renrelio.vbecs.DAL.VistALink.Client;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;
using VBECS.Shared.Contracts.VistALink;

namespace VBECS.Shared.AppServices
{
	/// <summary>
	/// One VistALink session, opened on first use with the program's settings: the server of
	/// the config's ServerList whose handle VistALinkServerHandle names, the codes
	/// VistALinkAccessCode and VistALinkVerifyCode, the user's division where VistA asks for one,
	/// and VistALinkRpcContext as the context of every RPC.
	/// </summary>
	public class VistaLinkBroker : IVistaLinkBroker
	{
		private static readonly ILogger _logger =
			LogManager.Instance().LoggerLocator.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private readonly object _syncRoot = new object();
		private VistALinkConnection _connection;

		public string ExecuteRpc(string rpcName)
		{
			return ExecuteRpc(rpcName, null);
		}

		public string ExecuteRpc(string rpcName, Action<RpcParameterCollection> setParameters)
		{
			RpcRequest request = new RpcRequest(rpcName, GetSetting("VistALinkRpcContext"));
			if (setParameters != null)
			{
				setParameters(request.Parameters);
			}

			lock (_syncRoot)
			{
				EnsureLoggedOn();
				return _connection.ExecuteRpc(request);
			}
		}

		/// <summary>
		/// Opens and logs on the session where it is not; a failure is logged and handed to the
		/// callback, and gives false.
		/// </summary>
		public bool EnsureConnectionIsAvailableInteractive(Action<Exception> exceptionCallback)
		{
			try
			{
				lock (_syncRoot)
				{
					EnsureLoggedOn();
				}
				return true;
			}
			catch (Exception e)
			{
				if (!(e is VistALinkException || e is ConfigurationErrorsException))
				{
					throw;
				}
				_logger.Error("VistALink connection is not available", e);
				if (exceptionCallback != null)
				{
					exceptionCallback(e);
				}
				return false;
			}
		}

		public void Close()
		{
			lock (_syncRoot)
			{
				if (_connection != null)
				{
					_connection.Close();
					_connection = null;
				}
			}
		}

		private void EnsureLoggedOn()
		{
			if (_connection != null && _connection.IsLoggedOn)
			{
				return;
			}
			Close();

			ServerConnectionInfo server = GlobalConfig.GetServerConnectionInfoByHandle(GetSetting("VistALinkServerHandle"));
			if (server == null)
			{
				throw new VistALinkException(StrRes.SysErrMsg.Common.VistALinkPrimaryServerInfoWasNotSupplied().ResString);
			}

			VistALinkConnection connection = new VistALinkConnection(server);
			connection.Connect();
			try
			{
				connection.Logon(new VistASecurityCode(GetSetting("VistALinkAccessCode")), new VistASecurityCode(GetSetting("VistALinkVerifyCode")), LogonUser.LogonUserDivisionCode);
				_logger.Info("Logged on to VistA at " + server.IPAddress + ":" + server.PortNumber + " as DUZ " + connection.GetUserDemographics().UserInfo.Duz);
			}
			catch
			{
				connection.Close();
				throw;
			}
			_connection = connection;
		}

		private static string GetSetting(string key)
		{
			string value = ConfigurationManager.AppSettings[key];
			if (value == null)
			{
				throw new ConfigurationErrorsException(key + " is missing from the appSettings of " + AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			}
			return value;
		}
	}
}
