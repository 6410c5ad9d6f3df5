using System;
using System.Data;
using System.Data.SqlClient;
using renrelio.vbecs.Common;


namespace renrelio.vbecs.DAL.VAL.RPC
{ 
    /// <summary>
    /// VistA Order Entry data methods.
    /// </summary>    
    public class OrderEntry : MarshalByRefObject
    {
        /// <summary>
        /// Gets blood bank order data for VistA.
        /// </summary>
        /// <param name="vistaPatientID">Patient VistA ID</param>
        /// <param name="divisionCode">Division code</param>
        /// <returns>XML representing VistA Order Entry data</returns>
        public string GetBloodBankOrderData(string vistaPatientID, string divisionCode)
        {
            // Both an empty and a null ID are rejected, and both cases raise ArgumentNullException
            // rather than ArgumentException.
            if (vistaPatientID == string.Empty || vistaPatientID == null)
            {
                throw new ArgumentNullException("vistaPatientID");
            }

            if (divisionCode == string.Empty || divisionCode == null)
            {
                throw new ArgumentNullException("divisionCode");
            }

            // The order here must match the index assignments below, with the patient ID at index
            // 0 and the division code at index 1.
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@VistAPatientId", SqlDbType.BigInt),
                new SqlParameter("@DivisionCode",SqlDbType.Char)   
            };
            // The ID is passed as a string into a BigInt parameter, so ADO.NET converts it when
            // the command runs, and a non-numeric ID fails at execution, not here.
            parameters[0].Value = vistaPatientID;
            parameters[1].Value = divisionCode;

            return RpcDataReader.GetXmlData("dbo.spVistaGetXmlBloodBankData", parameters);
        }
    }
}
