using VBECS.Shared.Contracts.VistALink;

namespace VBECS.Shared.AppServices
{
	/// <summary>
	/// The program's one VistALink broker.
	/// </summary>
	public sealed class VistaLinkConnectionContext
	{
		private static readonly VistaLinkConnectionContext _instance = new VistaLinkConnectionContext();

		private readonly IVistaLinkBroker _vistaLinkBroker = new VistaLinkBroker();

		private VistaLinkConnectionContext()
		{
		}

		/// <summary>
		/// The context of this process.
		/// </summary>
		public static VistaLinkConnectionContext Instance()
		{
			return _instance;
		}

		/// <summary>
		/// The broker, logged on to VistA on its first use.
		/// </summary>
		public IVistaLinkBroker VistaLinkBroker
		{
			get
			{
				return _vistaLinkBroker;
			}
		}
	}
}
