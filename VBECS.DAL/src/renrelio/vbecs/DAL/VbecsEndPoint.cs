/*
 * Reads one end point row by its id and saves changes to it through stored procedures. The row
 * version read with GetEndPointData is passed back to UpdateEndPointData, which writes in a
 * transaction with the last update function and user.
 */
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The network end points VBECS sends to (label printers).
	/// </summary>
	public class VbecsEndPoint
	{
		public static DataTable GetEndPointData(int vbecsEndPointId)
		{
			return StoredProcedure.GetDataTable("dbo.spGetVbecsEndPoint", StoredProcedure.MakeParameter("@vbecsendpointid", vbecsEndPointId));
		}

		/// <summary>
		/// The end point type goes to the procedure as the enum member's name, and the row version
		/// read earlier goes as a timestamp parameter.
		/// </summary>
		public static void UpdateEndPointData(int vbecsEndPointId, string endPointAddress, EndPointAddressType endPointType, int endPointPort, byte[] rowVersion, UpdateFunction lastUpdateFunctionId)
		{
			new StoredProcedure().TransactionalGetValue("dbo.spUpdateVbecsEndPoint",
				StoredProcedure.MakeParameter("@vbecsendpointid", vbecsEndPointId),
				StoredProcedure.MakeParameter("@endpointaddress", endPointAddress),
				StoredProcedure.MakeParameter("@endpointtype", endPointType.ToString()),
				StoredProcedure.MakeParameter("@endpointport", endPointPort),
				StoredProcedure.MakeParameter("@rowversion", rowVersion, SqlDbType.Timestamp),
				StoredProcedure.MakeParameter("@lastupdatefunctionid", (int)lastUpdateFunctionId),
				StoredProcedure.MakeLastUpdateUserSqlParam());
		}
	}
}
