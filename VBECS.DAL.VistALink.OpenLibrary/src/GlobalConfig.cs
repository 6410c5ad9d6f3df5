using System;
using System.Configuration;
using System.Text;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Settings shared by the VistALink library, and the VistA server list of the program's
	/// config file (the ServerList section read by ServerListConfigSectionHandler).
	/// </summary>
	public sealed class GlobalConfig
	{
		/// <summary>
		/// The most parameters an RPC takes.
		/// </summary>
		public const int MaxRpcParametersNumber = 32;

		/// <summary>
		/// Byte that ends every message on the wire.
		/// </summary>
		public const byte EOTByte = 0x04;

		/// <summary>
		/// Text that stands for a null value in RPC XML.
		/// </summary>
		public const string RpcXmlNullValue = "null";

		private static readonly Timeout _defaultRpcRequestTimeout = new Timeout(60000);

		private GlobalConfig() {}

		/// <summary>
		/// Encoding of messages on the wire.
		/// </summary>
		public static Encoding NetworkMessageEncoding
		{
			get
			{
				return Encoding.ASCII;
			}
		}

		/// <summary>
		/// Timeout of an RPC request that names none.
		/// </summary>
		public static Timeout DefaultRpcRequestTimeout
		{
			get
			{
				return _defaultRpcRequestTimeout;
			}
		}

		/// <summary>
		/// The server of the given handle in the config file's server list; null where the list or
		/// the server is absent.
		/// </summary>
		public static ServerConnectionInfo GetServerConnectionInfoByHandle(string handle)
		{
			if(handle == null)
				throw new ArgumentNullException("handle");

			ServerConnectionInfoCollection servers = (ServerConnectionInfoCollection)ConfigurationManager.GetSection(ServerListConfigSectionHandler.SectionRootElementName);

			return servers == null ? null : servers.GetServerConnectionInfoByHandle(handle);
		}
	}
}
