/*
 * Fetches the division list by running a parameterless VistA RPC through the shared VistALink
 * broker; the reply must parse to exactly one table.
 */
using System.Data;
using VBECS.Shared.AppServices;

namespace renrelio.vbecs.DAL.VAL
{
    public class Divisions
    {
        private const string DIVISION_LOOKUP_RPC_NAME = "VBECS DIVISION LOOKUP";

        public static DataTable GetDivisionList()
        {
            string xmlString = VistaLinkConnectionContext.Instance().VistaLinkBroker.ExecuteRpc(DIVISION_LOOKUP_RPC_NAME);

            return DataTransformUtility.LoadXmlStringIntoSingleDataTable(xmlString);
        }
    }
}
