using VBECS.Contract;

namespace VBECS.Presenters
{
	/// <summary>
	/// The client's dispatchers of back-end calls: the VBECS one and the VistALink one. The
	/// back-end's client library sets them; none is in this tree.
	/// </summary>
	public class ClientServiceLocator
	{
		private static readonly ClientServiceLocator _instance = new ClientServiceLocator();

		public static ClientServiceLocator Instance()
		{
			return _instance;
		}

		public ICommandDispatcher CommandDispatcher { get; set; }

		public ICommandDispatcher CommandDispatcherVistALink { get; set; }
	}
}
