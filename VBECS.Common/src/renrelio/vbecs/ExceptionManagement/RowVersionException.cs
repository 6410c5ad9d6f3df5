using System;

namespace renrelio.vbecs.ExceptionManagement
{
	/// <summary>
	/// The rows being saved were changed by another user since they were read (a row version
	/// violation or a deadlock).
	/// </summary>
	[Serializable]
	public class RowVersionException : BaseApplicationException
	{
		public RowVersionException(string message)
			: base(message)
		{
		}
	}
}
