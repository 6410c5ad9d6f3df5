namespace VBECS.Shared.Contracts
{
	/// <summary>
	/// A network end point of VBECS (a label printer, for one), known by its id.
	/// </summary>
	public interface IVbecsEndPoint
	{
		int VbecsEndPointId { get; }
	}
}
