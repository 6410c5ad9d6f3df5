using System;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL.Models.EndPont
{
	/// <summary>
	/// A network end point of VBECS (a label printer): its address, port and kind.
	/// </summary>
	public class VbecsEndPointModel
	{
		public int VbecsEndPointId { get; set; }
		public string EndPointAddress { get; set; }
		public int EndPointPort { get; set; }
		public EndPointAddressType EndPointType { get; set; }
		public byte[] RowVersion { get; set; }
		public int LastUpdateFunctionId { get; set; }
		public DateTime LastUpdateDate { get; set; }
		public string LastUpdateUser { get; set; }
	}
}
