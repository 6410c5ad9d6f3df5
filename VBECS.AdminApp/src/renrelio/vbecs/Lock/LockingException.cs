using System;

namespace renrelio.vbecs.Lock
{
	/// <summary>
	/// A lock of the admin tool is held by another program.
	/// </summary>
	public class LockingException : Exception
	{
		public LockingException(string message) : base(message)
		{
		}
	}
}
