using renrelio.vbecs.BOL.Models.EndPont;

namespace renrelio.vbecs.BOL.Services.EndPoint
{
	/// <summary>
	/// The end points VBECS sends to, for the admin screens.
	/// </summary>
	public interface IEndPointService
	{
		VbecsEndPointModel GetVbecsEndPointById(int id);
		void UpdateVbecsEndPoint(VbecsEndPointModel endPointModel);
	}
}
