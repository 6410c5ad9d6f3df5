namespace VBECS.Shared.Contracts
{
	/// <summary>
	/// An end point setting: the id of the end point it names.
	/// </summary>
	public class VbecsEndPoint : IVbecsEndPoint
	{
		private readonly int _vbecsEndPointId;

		public VbecsEndPoint(int vbecsEndPointId)
		{
			_vbecsEndPointId = vbecsEndPointId;
		}

		public int VbecsEndPointId
		{
			get
			{
				return _vbecsEndPointId;
			}
		}
	}
}
