namespace VBECS.Shared.Contracts
{
	/// <summary>
	/// A network end point of VBECS (a label printer, for one), as a setting names it.
	/// </summary>
	public interface IVbecsEndPoint
	{
	}
}
