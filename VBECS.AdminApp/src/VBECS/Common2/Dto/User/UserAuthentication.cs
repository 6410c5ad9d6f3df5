using VBECS.Common2.ClientContext;
using VBECS.Common2.Message;

namespace VBECS.Common2.Dto.User
{
	/// <summary>
	/// Asks the back-end to log a user on, by his Windows account where asked.
	/// </summary>
	public class UserAuthenticationRequestDto : DtoBase
	{
		public UserAuthenticationRequestDto(bool isWindowsAuthentication, string userName)
		{
			IsWindowsAuthentication = isWindowsAuthentication;
			UserName = userName;
		}

		public bool IsWindowsAuthentication { get; private set; }

		public string UserName { get; private set; }
	}

	/// <summary>
	/// The logged-on user and the environment he works in.
	/// </summary>
	public class UserAuthenticationResultDto : DtoBase
	{
		public IPrincipal Principal { get; set; }

		public IVbecsEnvironment VbecsEnvironment { get; set; }
	}
}
