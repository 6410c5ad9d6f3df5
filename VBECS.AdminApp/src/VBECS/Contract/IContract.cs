namespace VBECS.Contract
{
	/// <summary>
	/// A back-end service the client calls through a command dispatcher.
	/// </summary>
	public interface IContract
	{
	}
}
