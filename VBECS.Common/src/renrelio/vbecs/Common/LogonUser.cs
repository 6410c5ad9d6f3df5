using System;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The user this process runs for.
	/// </summary>
	public sealed class LogonUser
	{
		private static readonly Guid _vbecsSessionGuid = Guid.NewGuid();
		private static bool _notDefined = true;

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
		/// True until a user has logged on to a division.
		/// </summary>
		public static bool NotDefined
		{
			get
			{
				return _notDefined;
			}
			set
			{
				_notDefined = value;
			}
		}

		/// <summary>
		/// VistA id (DUZ) of the user logged on to a division.
		/// </summary>
		public static string LogonUserDUZ { get; set; }

		/// <summary>
		/// True when the user's role in the division is a visually impaired one.
		/// </summary>
		public static bool IsVisuallyImpairedUser { get; set; }
	}
}
