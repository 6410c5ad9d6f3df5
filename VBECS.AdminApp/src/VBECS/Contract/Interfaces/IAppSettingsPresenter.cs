namespace VBECS.Contract.Interfaces
{
	/// <summary>
	/// The local settings the admin tool's views read.
	/// </summary>
	public interface IAppSettingsPresenter
	{
		bool IsBlockingCommands { get; }

		bool BypassPivLogon { get; }
	}
}
