using renrelio.vbecs.Common.Configuration;

namespace VBECS.Shared.AppServices
{
	/// <summary>
	/// What the whole program shares: the user it runs for.
	/// </summary>
	public sealed class GlobalContext
	{
		private static readonly GlobalContext _instance = new GlobalContext();

		private readonly IVbecsUser _currentVbecsUser = new VbecsUser();

		private GlobalContext()
		{
		}

		public static GlobalContext Instance()
		{
			return _instance;
		}

		/// <summary>
		/// The user this program runs for; logon fills in the DUZ and VistA name.
		/// </summary>
		public IVbecsUser CurrentVbecsUser
		{
			get
			{
				return _currentVbecsUser;
			}
		}
	}
}
