using System;
using System.Data;
using System.Data.SqlClient;

namespace renrelio.vbecs.DAL.VAL.RPC
{
    /// <summary>
    /// VistA Vbecs patient methods.
    /// </summary>
    public class VbecsPatientData : MarshalByRefObject
    {
        /// <summary>
        /// Gets the ABORh for a Vista patient
        /// </summary>
        /// <param name="vistaPatientId"></param>
        /// <returns></returns>
        public string GetPatientAboRh(string vistaPatientId)
        {
            // Empty and null IDs are both rejected before any database call, and both raise
            // ArgumentNullException.
            if (vistaPatientId == string.Empty || vistaPatientId == null)
            {
                throw new ArgumentNullException("vistaPatientId");
            }
            // Each patient method passes only the patient ID, and the parameter array is built by
            // the shared helper below.
            return RpcDataReader.GetXmlData("dbo.spVistaGetXmlPatientAboRh", GetVistaPatientIdSqlParameter(vistaPatientId));
        }

        /// <summary>
        /// Gets the transfusion reaction history for a Vista patient
        /// </summary>
        /// <param name="vistaPatientId"></param>
        /// <returns></returns>
        public string GetTransfusionReactionHistory(string vistaPatientId)
        {
            if (vistaPatientId == string.Empty || vistaPatientId == null)
            {
                throw new ArgumentNullException("vistaPatientId");
            }
            return RpcDataReader.GetXmlData("dbo.spVistaGetXmlTransfusionReactionHistory", GetVistaPatientIdSqlParameter(vistaPatientId));
        }

        /// <summary>
        /// Gets the Antibodies for a Vista patient
        /// </summary>
        /// <param name="vistaPatientId"></param>
        /// <returns></returns>
        public string GetAntibodies(string vistaPatientId)
        {
            if (vistaPatientId == string.Empty || vistaPatientId == null)
            {
                throw new ArgumentNullException("vistaPatientId");
            }
            return RpcDataReader.GetXmlData("dbo.spVistaGetXmlAntibodiesIdentified", GetVistaPatientIdSqlParameter(vistaPatientId));
        }

        /// <summary>
        /// Gets the Available Units for a Vista patient
        /// </summary>
        /// <param name="vistaPatientId"></param>
        /// <returns></returns>
        public string GetAvailableUnits(string vistaPatientId)
        {
            if (vistaPatientId == string.Empty || vistaPatientId == null)
            {
                throw new ArgumentNullException("vistaPatientId");
            }
            return RpcDataReader.GetXmlData("dbo.spVistaGetXmlAvailableUnits", GetVistaPatientIdSqlParameter(vistaPatientId));
        }

        /// <summary>
        /// Get the transfusion history for a Vista patient
        /// </summary>
        /// <param name="vistaPatientId"></param>
        /// <returns></returns>
        public string GetTransfusionHistory(string vistaPatientId)
        {
            if (vistaPatientId == string.Empty || vistaPatientId == null)
            {
                throw new ArgumentNullException("vistaPatientId");
            }
            return RpcDataReader.GetXmlData("dbo.spVistaGetXmlTransfusionHistory", GetVistaPatientIdSqlParameter(vistaPatientId));
        }

        /// <summary>
        /// Get the Vista patient report data 
        /// </summary>
        /// <param name="vistaPatientId"></param>
        /// <returns></returns>
        public string GetPatientReportData(string vistaPatientId)
        {
            if (vistaPatientId == string.Empty || vistaPatientId == null)
            {
                throw new ArgumentNullException("vistaPatientId");
            }
            return RpcDataReader.GetXmlData("dbo.spVistaGetXmlPatientReportData", GetVistaPatientIdSqlParameter(vistaPatientId));
        }

        /// <summary>
        /// Gets the parameters for a Vista patient
        /// </summary>
        /// <param name="vistaPatientId">The Vista Patient Id</param>
        /// <returns>An array of sqlparameter the parameters to be passed</returns>
        private static SqlParameter[] GetVistaPatientIdSqlParameter(string vistaPatientId)
        {
            // The callers already check the ID, so this repeats their check and keeps the helper
            // correct when it is called on its own.
            if (vistaPatientId == string.Empty || vistaPatientId == null)
            {
                throw new ArgumentNullException("vistaPatientId");
            }

            // The parameter is named "@VistaPatientId" while OrderEntry uses "@VistAPatientId".
            // SQL Server resolves parameter names by the database collation, so the casing matters
            // only on a case-sensitive server.
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@VistaPatientId", SqlDbType.BigInt) };
            // The string is converted to BigInt when the command runs, so values that are
            // non-numeric or outside the Int64 range fail at execution.
            parameters[0].Value = vistaPatientId;
            return parameters;
        }
    }
}
