/*
 * Returns hospital locations for a division. It uses the VistA cache for that division when it has
 * rows, and otherwise calls the lookup RPC with the trimmed division code.
 */
using System;
using System.Data;
using VBECS.Shared.AppServices;

namespace renrelio.vbecs.DAL.VAL
{
    public class HospitalLocation
    {
        private const string HOSPITAL_LOCATION_LOOKUP_RPC_NAME = "VBECS HOSPITAL LOCATION LOOKUP";

        public static DataSet GetHospitalLocationsByDivision(string divisionCode)
        {
            if (divisionCode == null) { throw new ArgumentNullException("divisionCode"); }

            DataSet cachedTable = VistaCache.GetHospitalLocationCache(divisionCode);
            // A cached DataSet whose first table has no rows is treated as a miss, so the RPC runs
            // again.
            if (cachedTable != null && cachedTable.Tables.Count > 0 && cachedTable.Tables[0].Rows.Count > 0) 
            {
                return cachedTable;
            }

            string xmlString = VistaLinkConnectionContext.Instance().VistaLinkBroker.ExecuteRpc(HOSPITAL_LOCATION_LOOKUP_RPC_NAME,
                parameters =>
                parameters.Add(new VistALink.OpenLibrary.RpcStringParameter(1, divisionCode.Trim()))); 

            // The RPC result is returned directly and is not stored in the cache here.
            return DataTransformUtility.LoadXmlStringIntoDataSet(xmlString);
        }
    }
}
