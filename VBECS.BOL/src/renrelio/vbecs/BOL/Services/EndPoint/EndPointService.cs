/*
 * Reads and writes one VBECS endpoint record through the VbecsEndPoint data layer. Reading copies
 * the first returned row into a new model; updating passes the model's fields and RowVersion back
 * with the VbecsUpdateEndPoint function code. Neither method catches exceptions, so failures reach
 * the caller directly.
 */
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;
using renrelio.vbecs.BOL.Models.EndPont;

namespace renrelio.vbecs.BOL.Services.EndPoint
{
    public class EndPointService : IEndPointService
    {
        public VbecsEndPointModel GetVbecsEndPointById(int id)
        {
            // If the query returns no rows, this default-constructed model is returned unchanged
            // rather than null.
            VbecsEndPointModel endPoint = new VbecsEndPointModel();
            DataTable dataTable = VbecsEndPoint.GetEndPointData(id);

            foreach (DataRow dataRow in dataTable.Rows)
            {
                endPoint.VbecsEndPointId = dataRow["VbecsEndPointId"].ToInt32();
                endPoint.EndPointAddress = dataRow["EndPointAddress"].ToString();
                endPoint.EndPointPort = dataRow["EndPointPort"].ToInt32();
                endPoint.EndPointType = dataRow["EndPointType"].ToEnum<EndPointAddressType>(EndPointAddressType.LABELPRINTER);
                endPoint.RowVersion = dataRow["RowVersion"].ToRowversion();
                endPoint.LastUpdateFunctionId = dataRow["LastUpdateFunctionId"].ToInt32();
                endPoint.LastUpdateDate = dataRow["LastUpdateDate"].ToDateTime();
                endPoint.LastUpdateUser = dataRow["LastUpdateUser"].ToString();
                // Only the first row is used; any further rows are ignored.
                break;
            }
            return endPoint;
        }
        
        public void UpdateVbecsEndPoint(VbecsEndPointModel endPointModel)
        {
            // The RowVersion passed here is the one read by GetVbecsEndPointById, so the model
            // should come from that method; LastUpdate fields on the model are not sent.
            VbecsEndPoint.UpdateEndPointData(endPointModel.VbecsEndPointId,
                                             endPointModel.EndPointAddress,
                                             endPointModel.EndPointType,
                                             endPointModel.EndPointPort,
                                             endPointModel.RowVersion,
                                             UpdateFunction.VbecsUpdateEndPoint);

        }
    }
}
