/*
 * Sends transfusion records from the local database to VistA for DSS reporting and records in the
 * database whether each send succeeded. UpdateVistADssExtract reads rows through
 * GetDssExtractDataTable, which merges product modification codes from a second result set into
 * each row. It then calls the DSS extract RPC once per row and writes that row's outcome back
 * through UpdateDssExtractSuccessIndicator, passing the row version it read.
 * GetPatientTransfusionGuidsForDssExtract separately lists the transfusion GUIDs its stored
 * procedure returns. Every database call is scoped to the logged-on user's division code.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Data;
using renrelio.vbecs.Common;
using static renrelio.vbecs.Common.StrRes;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;
using VBECS.Shared.AppServices;


namespace renrelio.vbecs.DAL.VAL
{
    /// <summary>
    /// Performs Vista Link commands to update DSS
    /// </summary>
    public class DssExtract
    {
        private const string DSS_EXTRACT_RPC_NAME = "VBECS DSS EXTRACT";
        /// <summary>
        /// These are the keys of the array parameter sent to the DSS extract RPC; each key carries
        /// one column of the extract row.
        /// </summary>
        private const string COMPONENT_ABB_PARAM_NAME = "COMPONENT ABBREVIATION";
        private const string DFN_PARAM_NAME = "DFN";
        private const string NUMBER_OF_UNITS_PARAM_NAME = "NUMBER OF UNITS";
        private const string ORDERING_LOCATION_PARAM_NAME = "ORDERING LOCATION";
        private const string ORDERING_PROVIDER_PARAM_NAME = "ORDERING PROVIDER";
        private const string PHYSICIAN_PARAM_NAME = "PHYSICIAN";
        private const string PRODUCT_NAME_PARAM_NAME = "PRODUCT NAME";
        private const string REACTION_INDICATOR_PARAM_NAME = "REACTION";
        private const string REACTION_TYPE_PARAM_NAME = "REACTION TYPE";
        private const string TRANSACTION_ID_PARAM_NAME = "TRANSACTION ID";
        private const string TRANSFUSION_DATE_PARAM_NAME = "TRANSFUSION DATE";
        private const string TRANSFUSION_LOCATION_PARAM_NAME = "TRANSFUSION LOCATION";
        private const string UNIT_MODIFICATION_PARAM_NAME = "UNIT MODIFICATION";
        private const string VOLUME_PARAM_NAME = "VOLUME";
        /// <summary>
        /// A reply row that has a non-null SuccessIndicator must hold this value, or the send
        /// counts as failed.
        /// </summary>
        private const string SUCCESS_INDICATOR_TRUE = "1";

        /// <summary>
        /// Passing Guid.Empty sends every row the procedure returns for the division; any other
        /// GUID limits the send to that transfusion. A DataAccessLayerException is caught and ends
        /// processing, and the method then returns whatever success value it had reached.
        /// </summary>
        public static bool UpdateVistADssExtract(Guid patientTransfusionGuid, UpdateFunction lastUpdateFunctionId)
        {
            // This flag starts true and is only ever cleared, so one failing row makes the whole
            // call return false while the later rows are still sent.
            var success = true;

            try
            {
                DataTable dssExtractDataTable = GetDssExtractDataTable(patientTransfusionGuid);
                
                // When there are no rows there is nothing to send, and the method returns true.
                if (dssExtractDataTable != null && dssExtractDataTable.Rows != null && dssExtractDataTable.Rows.Count > 0)
                {
                    // Loop through returned rows. A transfusion id might have more than one product modification code. 
                    // Each unique product modification code will have its own row in the data table
                    for (int i = 0; i < dssExtractDataTable.Rows.Count; i++)
                    {
                        // Create and fill parameter table and execute the RPC
                        Hashtable parameterTable = new Hashtable();

                        // The transaction id sent to VistA is the transfusion GUID in string form.
                        parameterTable.Add(TRANSACTION_ID_PARAM_NAME, dssExtractDataTable.Rows[i]["PatientTransfusionGuid"].ToString().Trim());
                        parameterTable.Add(DSS_EXTRACT_RPC_NAME, DSS_EXTRACT_RPC_NAME);
                        parameterTable.Add(DFN_PARAM_NAME, dssExtractDataTable.Rows[i]["VistaPatientId"].ToString().Trim());
                        parameterTable.Add(ORDERING_LOCATION_PARAM_NAME, dssExtractDataTable.Rows[i]["OrderingLocation"].ToString().Trim());
                        // The transfusion location sent is the division code.
                        parameterTable.Add(TRANSFUSION_LOCATION_PARAM_NAME, dssExtractDataTable.Rows[i]["DivisionCode"].ToString().Trim());
                        parameterTable.Add(PHYSICIAN_PARAM_NAME, dssExtractDataTable.Rows[i]["PhysicianName"].ToString().Trim());
                        parameterTable.Add(ORDERING_PROVIDER_PARAM_NAME, dssExtractDataTable.Rows[i]["OrderingProviderId"].ToString().Trim());
                        parameterTable.Add(PRODUCT_NAME_PARAM_NAME, dssExtractDataTable.Rows[i]["ProductShortName"].ToString().Trim());
                        parameterTable.Add(COMPONENT_ABB_PARAM_NAME, dssExtractDataTable.Rows[i]["ComponentClassShortName"].ToString().Trim());
                        parameterTable.Add(NUMBER_OF_UNITS_PARAM_NAME, dssExtractDataTable.Rows[i]["TransfusionPooledUnitsCount"].ToString().Trim());
                        parameterTable.Add(TRANSFUSION_DATE_PARAM_NAME, dssExtractDataTable.Rows[i]["TransfusionEndDateTime"].ToString().Trim());
                        parameterTable.Add(VOLUME_PARAM_NAME, dssExtractDataTable.Rows[i]["TransfusedVolume"].ToString().Trim());
                        parameterTable.Add(REACTION_TYPE_PARAM_NAME, dssExtractDataTable.Rows[i]["TransfusionReactionTypeText"].ToString().Trim());
                        // This holds the concatenated codes built in GetDssExtractDataTable; it is
                        // an empty string when the transfusion has none or when no second result
                        // set came back, because the column then stays DBNull.
                        parameterTable.Add(UNIT_MODIFICATION_PARAM_NAME, dssExtractDataTable.Rows[i]["UnitModifications"].ToString().Trim());
                        parameterTable.Add(REACTION_INDICATOR_PARAM_NAME, dssExtractDataTable.Rows[i]["ReactionIndicator"].ToString().Trim());

                        // Pass in the hashtable as an array parameter
                        var xmlString = VistaLinkConnectionContext.Instance().VistaLinkBroker.ExecuteRpc(DSS_EXTRACT_RPC_NAME,
                           parameters => parameters.Add(new RpcArrayParameter(1, parameterTable)));

                        // Check returned data
                        DataTable dt = DataTransformUtility.LoadXmlStringIntoSingleDataTable(xmlString);
                        // This flag covers only the current row and is the value written back to
                        // the database for this transfusion. The success flag, by contrast, covers
                        // all rows.
                        bool successIndicator = true;

                        // Only an explicit value other than '1' fails the row. A reply with no
                        // SuccessIndicator column, a null value, or no rows at all counts as
                        // success.
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            // If the SuccessIndicator column exists make sure the value is '1'
                            if (dt.Rows[j].Table.Columns.Contains("SuccessIndicator") && !dt.Rows[j].IsNull("SuccessIndicator"))
                            {
                                if (dt.Rows[j]["SuccessIndicator"].ToString() != SUCCESS_INDICATOR_TRUE)
                                {
                                    success = false;
                                    successIndicator = false;
                                    // The check stops at the first failing reply row; later reply
                                    // rows are not inspected.
                                    break;
                                }
                            }
                        }

                        // Update DSS extract row with success indicator
                        UpdateDssExtractSuccessIndicator((Guid)dssExtractDataTable.Rows[i]["PatientTransfusionGuid"], (byte[])dssExtractDataTable.Rows[i]["RowVersion"],
                            successIndicator, lastUpdateFunctionId);
                    }
                }
            }
            catch (DataAccessLayerException)
            {
            }

            return success;
        }

        /// <summary>
        /// Gets the patient transfusion identifiers needed for the DSS extract (no successful DSS extract found)
        /// </summary>
        public static Guid[] GetPatientTransfusionGuidsForDssExtract()
        {
            // This stays null, not an empty array, when the procedure returns no rows or does not
            // return exactly one table, so callers must handle null.
            Guid[] patientTransfusionIds = null;

            var paramList = new SqlParameter[1];
            paramList[0] = new SqlParameter("@divisioncode", SqlDbType.Char);
            paramList[0].Value = LogonUser.LogonUserDivisionCode;

            DataSet ds = StoredProcedure.GetData("dbo.spGetPatientTransfusionGuidsForDssExtract", paramList);

            if (ds != null && ds.Tables != null && ds.Tables.Count == 1 && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
            {
                int rowCount = ds.Tables[0].Rows.Count;
                patientTransfusionIds = new Guid[rowCount];

                for (int row = 0; row < rowCount; row++)
                {
                    // Unboxing needs a non-null GUID here; a DBNull value would throw
                    // InvalidCastException.
                    patientTransfusionIds[row] = (Guid)ds.Tables[0].Rows[row]["PatientTransfusionGuid"];
                }
            }

            return patientTransfusionIds;
        }

        /// <summary>
        /// Gets a data table containing all the columns necessary to create the message that is sent to VistA for the DSS reports.
        /// </summary>
        /// <param name="patientTransfusionGuid">An optional argument. Only pass in a GUID of a single patient transfusion for whom you are trying to
        /// generate a DSS extract. Otherwise, leave it blank to retrieve all messages pending (ie. no success indicator was stored in the database).</param>
        private static DataTable GetDssExtractDataTable(Guid patientTransfusionGuid)
        {
            SqlParameter[] paramList = null;

            // Guid.Empty sends only the division code; any other value adds the transfusion GUID
            // as a second parameter.
            if (patientTransfusionGuid == Guid.Empty)
            {
                paramList = new SqlParameter[1];
                paramList[0] = new SqlParameter("@divisioncode", SqlDbType.Char);
                paramList[0].Value = LogonUser.LogonUserDivisionCode;
            }
            else
            {
                paramList = new SqlParameter[2];
                paramList[0] = new SqlParameter("@divisioncode", SqlDbType.Char);
                paramList[1] = new SqlParameter("@patienttransfusionguid", SqlDbType.UniqueIdentifier);
                paramList[0].Value = LogonUser.LogonUserDivisionCode;
                paramList[1].Value = patientTransfusionGuid;
            }

            // The first result set holds the extract rows. An optional second set holds
            // ProductModificationCode values keyed by PatientTransfusionGuid.
            DataSet dataSet = StoredProcedure.GetData("dbo.spGetDssExtract", paramList);
            // The UnitModifications column is added on every call so the send loop can always read
            // it; it stays DBNull when no merge happens.
            dataSet.Tables[0].Columns.Add("UnitModifications", typeof(string));

            // The merge runs only when exactly two result sets come back and the second one has
            // rows.
            if (dataSet.Tables.Count == 2 && dataSet.Tables[1] != null && dataSet.Tables[1].Rows != null && dataSet.Tables[1].Rows.Count > 0)
            {
                // Loop through the main data table
                for (int mainRow = 0; mainRow < dataSet.Tables[0].Rows.Count; mainRow++)
                {
                    Guid transfusionId = (Guid)dataSet.Tables[0].Rows[mainRow]["PatientTransfusionGuid"];
                    System.Text.StringBuilder unitModifications = new System.Text.StringBuilder(string.Empty);

                    // Loop through the unit modification data table to find matching transfusion ids                    
                    for (int subRow = 0; subRow < dataSet.Tables[1].Rows.Count; subRow++)
                    {
                        // Every extract row scans every modification row, so the cost grows with
                        // the product of the two row counts.
                        if (transfusionId == (Guid)dataSet.Tables[1].Rows[subRow]["PatientTransfusionGuid"])
                        {
                            string productModificationCode = dataSet.Tables[1].Rows[subRow]["ProductModificationCode"].ToString();

                            // A code is skipped if it already appears as a substring of the text
                            // built so far, and codes are joined with no separator. For example,
                            // codes A, B, A for one transfusion give "AB".
                            if (unitModifications.ToString().IndexOf(productModificationCode) == -1)
                            {
                                unitModifications.Append(productModificationCode);
                            }
                        }
                    }

                    dataSet.Tables[0].Rows[mainRow]["UnitModifications"] = unitModifications.ToString();
                }
            }

            // Only the first table is returned; the second, if present, stays in the DataSet.
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Updates a DSS Extract row in the database. 
        /// </summary>
        private static bool UpdateDssExtractSuccessIndicator(Guid patientTransfusionGuid, byte[] rowVersion, bool successIndicator, UpdateFunction lastUpdateFunctionId)
        {
            // An empty GUID is rejected before any database call is made.
            if (patientTransfusionGuid == Guid.Empty)
            {
                throw new ArgumentException(SysErrMsg.Common.InvalidFormat("patient transfusion identifier").ResString);
            }

            var paramList = new SqlParameter[5];
            paramList[0] = new SqlParameter("@patienttransfusionguid", SqlDbType.UniqueIdentifier);
            paramList[1] = new SqlParameter("@successindicator", SqlDbType.Bit);
            paramList[2] = new SqlParameter("@lastupdatefunctionid", SqlDbType.Int);
            paramList[3] = new SqlParameter("@lastupdateuser", SqlDbType.VarChar);
            // The RowVersion bytes read with the extract row are passed back as a SQL timestamp
            // parameter.
            paramList[4] = new SqlParameter("@rowversion", SqlDbType.Timestamp);

            paramList[0].Value = patientTransfusionGuid;
            paramList[1].Value = successIndicator;
            paramList[2].Value = (int)lastUpdateFunctionId;
            // The last update user recorded is the logged-on user's name.
            paramList[3].Value = LogonUser.LogonUserName;
            paramList[4].Value = rowVersion;

            // This returns true only when the procedure's value is 0; UpdateVistADssExtract does
            // not use the result.
            return (new StoredProcedure().TransactionalGetValue("dbo.spUpdateDssExtractSuccessIndicator", paramList) == 0);
        }
    }
}
