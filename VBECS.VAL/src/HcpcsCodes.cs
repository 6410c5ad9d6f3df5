/*
 * Returns HCPCS codes from the VistA cache. If the cache is missing or empty, it fills the cache
 * once and reads it again.
 */
using System.Data;
using VBECS.Shared.AppServices;

namespace renrelio.vbecs.DAL.VAL
{
    public class HcpcsCodes
    {
        internal const string HCPCS_CODES_LOOKUP_RPC_NAME = "VBECS HCPCS CODES LOOKUP";

        public static DataTable GetHcpcsCodes()
        {
            DataSet cachedTable = VistaCache.GetHcpcsCache();
            // A cached DataSet counts only if its first table has at least one row.
            if (cachedTable != null && cachedTable.Tables.Count > 0 && cachedTable.Tables[0].Rows.Count > 0)
            {
                return cachedTable.Tables[0];    
            }

            VistaCache.InsertHcpcsCache();

            cachedTable = VistaCache.GetHcpcsCache();

            return cachedTable.Tables[0];
        }
    }
}
