using System.Data;
using renrelio.vbecs.Common;
using VBECS.Shared.AppServices;

namespace renrelio.vbecs.DAL.VAL
{
    /// <summary>
    /// The copies of VistA lists kept in the VBECS database, read before VistA is asked.
    /// </summary>
    internal class VistaCache
    {
        /// <summary>
        /// The cached HCPCS codes (code, name).
        /// </summary>
        internal static DataSet GetHcpcsCache()
        {
            return StoredProcedure.GetData("dbo.spGetHcpcsCache");
        }

        /// <summary>
        /// Asks VistA for the HCPCS codes and stores each row's code and name in the cache.
        /// </summary>
        internal static void InsertHcpcsCache()
        {
            string xmlString = VistaLinkConnectionContext.Instance().VistaLinkBroker.ExecuteRpc(HcpcsCodes.HCPCS_CODES_LOOKUP_RPC_NAME);
            DataTable hcpcsCodes = DataTransformUtility.LoadXmlStringIntoSingleDataTable(xmlString);

            new StoredProcedure().SimpleTransactionalGetValue(VbecsStoredProcs.InsertHcpcsCache.StoredProcName, hcpcsCodes);
        }

        /// <summary>
        /// The cached hospital locations of the division.
        /// </summary>
        internal static DataSet GetHospitalLocationCache(string divisionCode)
        {
            return StoredProcedure.GetData("dbo.spGetHospitalLocationCache",
                StoredProcedure.MakeParameter(VbecsStoredProcs.InsertHospitalLocationCache.locationdivision, divisionCode.Trim()));
        }
    }
}
