namespace renrelio.vbecs.Common.Interfaces
{
	/// <summary>
	/// A connection to a remote system.
	/// </summary>
	public interface IBroker
	{
	}
}
