using System;

namespace VistALink.Listener.Core.UnitTest.MockRpcContainer
{
	/// <summary>
	/// Handler of the RPC "Unit Test Ping Procedure" that the service monitor sends: it gives
	/// back the text it is sent, which tells the monitor the listener answers.
	/// </summary>
	public class PingProcedure : MarshalByRefObject
	{
		public string Ping(string text)
		{
			return text;
		}
	}
}
