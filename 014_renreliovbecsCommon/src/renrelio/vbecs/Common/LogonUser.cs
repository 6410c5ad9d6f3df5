using System;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The user this process runs for.
	/// </summary>
	public sealed class LogonUser
	{
		private static readonly Guid _vbecsSessionGuid = Guid.NewGuid();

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

		/// <summary>
		/// Code of the division the user works in; null until one is chosen.
		/// </summary>
		public static string LogonUserDivisionCode { get; set; }

		/// <summary>
		/// Identifies this session of VBECS; the locks it takes carry it.
		/// </summary>
		public static Guid VbecsSessionGuid
		{
			get
			{
				return _vbecsSessionGuid;
			}
		}

		/// <summary>
		/// True while no division has been chosen for the user.
		/// </summary>
		public static bool NotDefined
		{
			get
			{
				return LogonUserDivisionCode == null;
			}
		}
	}
}
