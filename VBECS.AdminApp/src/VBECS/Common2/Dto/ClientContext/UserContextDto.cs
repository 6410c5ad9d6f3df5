using VBECS.Common2.ClientContext;

namespace VBECS.Common2.Dto.ClientContext
{
	/// <summary>
	/// The context of a call made before the user is logged on: only his Windows account.
	/// </summary>
	public class UserContextDto : IUserContext
	{
		public UserContextDto(IOSIdentity osIdentity)
		{
			OSIdentity = osIdentity;
		}

		public IOSIdentity OSIdentity { get; private set; }

		public IVistAUserIdentity VistAUserIdentity { get; set; }

		public IVbecsEnvironment VbecsEnvironment { get; set; }

		public string CurrentDivisionCode { get; set; }

		public IPrincipal Principal { get; set; }
	}
}
