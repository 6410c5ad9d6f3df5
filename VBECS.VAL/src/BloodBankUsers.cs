/*
 * Fetches blood bank users by running a parameterless VistA RPC through the shared VistALink
 * broker and returning the whole XML reply as a DataSet.
 */
using System.Data;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;
using VBECS.Shared.AppServices;
using VBECS.Shared.Contracts.VistALink;


namespace renrelio.vbecs.DAL.VAL
{
    /// <summary>
    /// Retrieves blood bank users via the specified RPC.
    /// </summary>
    public class BloodBankUsers
    {
        private const string BLOOD_BANK_USER_LOOKUP_RPC_NAME = "VBECS BLOOD BANK USER LOOKUP";

        public static DataSet GetBloodBankUsers()
        {
            var xmlString = VistaLinkConnectionContext.Instance().VistaLinkBroker.ExecuteRpc(BLOOD_BANK_USER_LOOKUP_RPC_NAME);
            // Unlike the single-table lookups, every table inferred from the XML is kept.
            return DataTransformUtility.LoadXmlStringIntoDataSet(xmlString);
        }
    }
}
