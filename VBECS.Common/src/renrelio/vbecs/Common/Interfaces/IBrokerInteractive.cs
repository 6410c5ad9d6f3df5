using System;

namespace renrelio.vbecs.Common.Interfaces
{
	/// <summary>
	/// A broker that can ask the user to restore a lost connection.
	/// </summary>
	public interface IBrokerInteractive : IBroker
	{
		bool EnsureConnectionIsAvailableInteractive(Action<Exception> exceptionCallback);
	}
}
