namespace VBECS.Common2.ClientContext
{
	/// <summary>
	/// The Windows account the tool runs under.
	/// </summary>
	public interface IOSIdentity
	{
		string LogonUserName { get; }
	}

	/// <summary>
	/// The VBECS user the back-end logged on, with his roles.
	/// </summary>
	public interface IPrincipal
	{
		string DisplayName { get; }

		UserRoles[] Roles { get; }
	}

	/// <summary>
	/// The roles the back-end gives a user; the tool names none itself.
	/// </summary>
	public enum UserRoles
	{
	}

	/// <summary>
	/// The user's VistA logon.
	/// </summary>
	public interface IVistAUserIdentity
	{
	}

	/// <summary>
	/// Keeps the VistA token the back-end hands on with a call's notices.
	/// </summary>
	public interface IVistAUserIdentityManager
	{
		void UpdateCurrentToken(string token);
	}

	/// <summary>
	/// The VBECS installation the back-end serves: its build and whether it is production.
	/// </summary>
	public interface IVbecsEnvironment
	{
		string RepositoryVbecsVersion { get; }

		bool IsProduction { get; }
	}

	/// <summary>
	/// Who calls the back-end: the Windows account, the VistA and VBECS logons, the environment
	/// and the division worked in.
	/// </summary>
	public interface IUserContext
	{
		IOSIdentity OSIdentity { get; }

		IVistAUserIdentity VistAUserIdentity { get; }

		IVbecsEnvironment VbecsEnvironment { get; }

		string CurrentDivisionCode { get; set; }

		IPrincipal Principal { get; }
	}
}
