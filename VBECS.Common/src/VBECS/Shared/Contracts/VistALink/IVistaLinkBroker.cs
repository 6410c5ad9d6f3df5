using System;
using renrelio.vbecs.Common.Interfaces;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;

namespace VBECS.Shared.Contracts.VistALink
{
	/// <summary>
	/// The broker through which VBECS runs VistA's RPCs.
	/// </summary>
	public interface IVistaLinkBroker : IBrokerInteractive
	{
		/// <summary>
		/// Runs the RPC without parameters and returns its result text.
		/// </summary>
		string ExecuteRpc(string rpcName);

		/// <summary>
		/// Runs the RPC with the parameters that the action adds and returns its result text.
		/// </summary>
		string ExecuteRpc(string rpcName, Action<RpcParameterCollection> setParameters);

		/// <summary>
		/// Ends the session with VistA.
		/// </summary>
		void Close();
	}
}
