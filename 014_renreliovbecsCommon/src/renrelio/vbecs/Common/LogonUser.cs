using System;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The user this process runs for.
	/// </summary>
	public sealed class LogonUser
	{
		private LogonUser()
		{
		}

		/// <summary>
		/// Windows logon name of the user; the data layer stamps it into LastUpdateUser.
		/// </summary>
		public static string LogonUserName
		{
			get
			{
				return Environment.UserName;
			}
		}
	}
}
