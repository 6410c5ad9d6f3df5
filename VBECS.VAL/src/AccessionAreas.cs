/*
 * Fetches accession areas by running a parameterless VistA RPC through the shared VistALink broker
 * and returning its XML reply as a table.
 */
using System.Data;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;
using VBECS.Shared.AppServices;

namespace renrelio.vbecs.DAL.VAL
{
    /// <summary>
    /// Retrieves accession areas via the specified RPC.
    /// </summary>
    public class AccessionAreas
    {
        private const string ACCESSION_AREAS_LOOKUP_RPC_NAME = "VBECS ACCESSION AREA LOOKUP";

        public static DataTable GetBloodBankAccessionAreas()
        {
            var xmlString = VistaLinkConnectionContext.Instance().VistaLinkBroker.ExecuteRpc(ACCESSION_AREAS_LOOKUP_RPC_NAME);

            // Throws a VistALinkException unless the reply holds exactly one table.
            return DataTransformUtility.LoadXmlStringIntoSingleDataTable(xmlString);
        }
    }
}
