/*
 * Reads and persists issued blood units through stored procedures. Most lookups scope their
 * results to LogonUser's division and return the procedure's first result table. The write methods
 * pair each stored procedure name with a DataTable at the same position and run the whole batch
 * through StoredProcedure.TransactionalGetValue. They report success only when that call returns
 * 0. Some of them stamp last-update information on their tables with
 * Utility.AppendLastUpdateInformation first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using renrelio.vbecs.Common;      

namespace renrelio.vbecs.DAL
{    
	/// <summary>
	/// Data table operations for IssuedUnitBO.  
	/// </summary>
    public class IssuedUnit
    {
        /// <summary>
        /// Sends the GUID as given. An empty GUID is not rejected here, unlike in
        /// GetIssuedUnitsForPatient.
        /// </summary>
        public static DataTable GetIssuedUnit(Guid issuedUnitGuid)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@issuedunitguid", SqlDbType.UniqueIdentifier),
                new SqlParameter("@divisioncode", SqlDbType.Char)
            };
            parameters[0].Value = issuedUnitGuid;
            parameters[1].Value = LogonUser.LogonUserDivisionCode;
            DataSet ds = StoredProcedure.GetData("dbo.spGetIssuedUnit", parameters);
            return ds.Tables[0];
        }
        public static System.Collections.ArrayList GetRemoteStorageLocations()
        {
            System.Collections.ArrayList remoteStorageLocationArraylist = new System.Collections.ArrayList();
            // This is the only lookup in the class that sends no parameters, so the list is not
            // limited to a division.
            DataTable dt = StoredProcedure.GetData("dbo.spGetRemoteStorageLocations").Tables[0];

            foreach (DataRow row in dt.Rows)
            {
                // Rows with a null RemoteStorageText are skipped. Duplicates are kept, and the
                // values are added as objects without conversion.
                if (!row.IsNull("RemoteStorageText"))
                {
                    remoteStorageLocationArraylist.Add(row["RemoteStorageText"]);
                }
            }
            return remoteStorageLocationArraylist;
        }
        public static DataTable GetIssuedUnitByBloodUnitGuid(Guid bloodUnitGuid)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier),
                new SqlParameter("@divisioncode", SqlDbType.Char)
            };
            parameters[0].Value = bloodUnitGuid;
            parameters[1].Value = LogonUser.LogonUserDivisionCode;
            DataSet ds = StoredProcedure.GetData("dbo.spGetIssuedUnitFromGuid", parameters);
            return ds.Tables[0];
        }

        /// <summary>
        /// Guid.Empty is rejected before any database call is made.
        /// </summary>
        public static DataTable GetIssuedUnitsForPatient (Guid patientGuid)
        {
            // Validate the patient GUID.
            if (patientGuid == Guid.Empty)
                throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidFormat("Patient unique identifier").ResString);

            // Setup parameters.
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier),
                new SqlParameter("@divisioncode", SqlDbType.Char)
            };
            parameters[0].Value = patientGuid;
            parameters[1].Value = LogonUser.LogonUserDivisionCode;

            // Execute the stored procedure.
            DataSet ds = StoredProcedure.GetData("dbo.spGetIssuedUnitsForPatient", parameters);
            return ds.Tables[0];
        }

        /// <summary>
        /// Uses stored procedure to search for issued units
        /// which match the given unit or product code.
        /// </summary>
        /// <param name="unitId">A label unit ID</param>
        /// <param name="productCode">A label product code.</param>
        /// <returns>A <see cref="DataTable"/> matching the given filter criteria.</returns>
        public static DataTable GetIssuedUnits(string unitId, string productCode)
        {
            // Build the list of parameters, since not all filters
            // may be supplied.
            var parameters = new System.Collections.Generic.List<SqlParameter>();
            // The division code is always sent first. A unit ID or product code that is null or
            // empty is left out of the parameter list entirely rather than sent as an empty
            // filter. The SqlParameter(string, object) constructor infers each parameter's type
            // from its value.
            parameters.Add(new SqlParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
            if (!string.IsNullOrEmpty(unitId))
                parameters.Add(new SqlParameter("@unitidfilter", unitId));
            if (!string.IsNullOrEmpty(productCode))
                parameters.Add(new SqlParameter("@productcodefilter", productCode));
            
            // Use a stored procedure to get the data.
            return StoredProcedure.GetData("dbo.spSearchBloodUnitsCurrentlyIssued", parameters.ToArray()).Tables[0];
        }

        /// <summary>
        /// Persists changes to issued unit bo's
        /// </summary>
        /// <returns>
        ///  True for successful insert/update.
        /// </returns>
        public static bool InsertIssuedUnits(DataTable issuedUnits, DataTable releaseUnits, DataTable statusUnits, DataTable issueUnitComments, DataTable dtWorkloadEvents, DataTable dtIssueExceptions, DataTable dtBCEMessages)
        {
            // The two lists are built in the same order, so the procedure at index i runs with the
            // table at index i. That order is insert issued unit, release ordered units, update
            // status, comments, workload, then exceptions.
            System.Collections.ArrayList SpNameArrayList = new System.Collections.ArrayList();
            System.Collections.ArrayList DtArrayList = new System.Collections.ArrayList();

            //Set the Sp Name to Array List;
            SpNameArrayList.Add("dbo.spInsertIssuedUnit");
            SpNameArrayList.Add("dbo.spReleaseOrderedUnitsByBloodUnit");
            SpNameArrayList.Add("dbo.spUpdateBloodUnitStatus");
            SpNameArrayList.Add("dbo.spInsertIssuedUnitComment");
            SpNameArrayList.Add("dbo.spInsertWorkloadEvents");
            SpNameArrayList.Add("dbo.spInsertExceptionUnitIssue");
            // The same null test guards both lists, so they stay the same length whether or not
            // there are message-log rows to insert.
            if (dtBCEMessages != null)
                SpNameArrayList.Add("dbo.spHL7InsertMessageLog");

            //Set the Data Table to Array List; 
            DtArrayList.Add(issuedUnits);
            DtArrayList.Add(releaseUnits);
            DtArrayList.Add(statusUnits);
            DtArrayList.Add(issueUnitComments);
            DtArrayList.Add(dtWorkloadEvents);
            DtArrayList.Add(dtIssueExceptions);
            if (dtBCEMessages != null)
                DtArrayList.Add(dtBCEMessages);
            
            StoredProcedure sp = new StoredProcedure();
            int SqlCount = sp.TransactionalGetValue(SpNameArrayList, DtArrayList);
            // This is equivalent to SqlCount == 0. A return of 0 gives true, and any other value,
            // such as -1, gives false.
            return !(SqlCount != 0);
        }

        /// <summary>
        /// Persists a 'MarkUnitUnsatisfactory' operation for the
        /// <see cref="IssuedUnitBO"/>.
        /// </summary>
        /// <param name="orderedUnitGuid">The ordered unit's GUID.</param>
        /// <param name="rowVersion">The current row version of the issued unit.</param>
        /// <param name="unitStatusRowVersion">The current row version of the blood unit status.</param>
        /// <param name="updateFunction">The <see cref="renrelio.vbecs.Common.UpdateFunction"/> that is invoking this method.</param>
        public static bool MarkUnitUnsatisfactory(Guid orderedUnitGuid, byte[] rowVersion, byte[] unitStatusRowVersion, renrelio.vbecs.Common.UpdateFunction updateFunction, DataTable dtBCEMessages)
        {
            // All three identifiers are required. A missing one throws before any table is built
            // or any database call is made.
            if (orderedUnitGuid == Guid.Empty || rowVersion == null || unitStatusRowVersion == null)
                throw new ArgumentException(StrRes.SysErrMsg.Common.InsufficientColumns("parameter").ResString);

            // Create an orderedunit datatable
            DataTable dtOrderedUnit = new DataTable();
            dtOrderedUnit.Columns.Add("OrderedUnitGuid", typeof(Guid));
            dtOrderedUnit.Columns.Add("LastUpdateUser");
            dtOrderedUnit.Columns.Add("RowVersion", typeof(byte[]));
            dtOrderedUnit.Columns.Add("unitstatusrowversion", typeof(byte[]));
            dtOrderedUnit.Columns.Add("LastUpdateFunctionId", typeof(int));
            dtOrderedUnit.Rows.Add(dtOrderedUnit.NewRow());
            dtOrderedUnit.Rows[0]["OrderedUnitGuid"] = orderedUnitGuid;
            dtOrderedUnit.Rows[0]["LastUpdateUser"] = LogonUser.LogonUserName;
            dtOrderedUnit.Rows[0]["RowVersion"] = rowVersion;
            dtOrderedUnit.Rows[0]["unitstatusrowversion"] = unitStatusRowVersion;
            dtOrderedUnit.Rows[0]["LastUpdateFunctionId"] = updateFunction;

            // Create list of stored procedures and param tables.
            string[] sprocs = new string[]
            {
                "dbo.spCancelOrderedUnit",
                "dbo.spHL7InsertMessageLog"
            };
            // The tables match sprocs by position. dtBCEMessages is passed as given, with no null
            // check, unlike InsertIssuedUnits, which drops the message-log step when it is null.
            DataTable[] tables = new DataTable[]
            {
                dtOrderedUnit,
                dtBCEMessages
            };

            // Execute the transaction.
            var success = (new StoredProcedure().TransactionalGetValue(sprocs, tables) == 0);

            // Return the indicator.
            return success;
        }

        /// <summary>
        /// Persists unsatisfactory/mark issued unit data.
        /// </summary>
        public static bool MarkUnitUnsatisfactory(DataTable dtReturnIssuedUnits, DataTable dtStatus, DataTable dtOrderedUnit, DataTable dtReturnExceptions, DataTable dtWorkloadEvent, DataTable dtBCEMessages)
        {
            // Create list of stored procedures and param tables.
            string[] sprocs = new string[]
            {
                "dbo.spUpdateIssuedUnit",
                "dbo.spUpdateBloodUnitStatus",
                "dbo.spReleaseOrderedUnits",
                "dbo.spInsertExceptionReturnIssuedUnit",
                "dbo.spInsertWorkloadEvents",
                "dbo.spHL7InsertMessageLog"
            };
            // Four of the six tables are stamped with MarkUnsatisfactory as the last update
            // function. The return exceptions and the HL7 message-log rows are passed unchanged.
            DataTable[] tables = new DataTable[]
            {
                Utility.AppendLastUpdateInformation(dtReturnIssuedUnits, renrelio.vbecs.Common.UpdateFunction.MarkUnsatisfactory),
                Utility.AppendLastUpdateInformation(dtStatus, renrelio.vbecs.Common.UpdateFunction.MarkUnsatisfactory),
                Utility.AppendLastUpdateInformation(dtOrderedUnit, renrelio.vbecs.Common.UpdateFunction.MarkUnsatisfactory),
                dtReturnExceptions,
                Utility.AppendLastUpdateInformation(dtWorkloadEvent, renrelio.vbecs.Common.UpdateFunction.MarkUnsatisfactory),
                dtBCEMessages
            };

            // Execute the transaction.
            var success = (new StoredProcedure().TransactionalGetValue(sprocs, tables) == 0);

            // Return the indicator.
            return success;
        }




        /// <summary>
        /// Performs any updates made to issued units from parent Order form ie. Completed/InProgress.
        /// </summary>
        public static bool Update(DataSet dsSave, renrelio.vbecs.Common.UpdateFunction lastUpdateFunctionId)
        {
            // The arrays are sized to the number of tables in dsSave, and each table keeps its own
            // index. A table whose name matches none of the four cases leaves a null at that index
            // in both arrays. For example, tables named IssuedUnit, Other and WorkloadEvent fill
            // indexes 0 and 2 and leave index 1 null.
            int cnt = dsSave.Tables.Count;
            Int32 intCount = 0;
            Int32 recordsAffected = 0;
            StoredProcedure sp = new StoredProcedure();
            DataTable[] dt = new DataTable[cnt];
            string[] sprocArray = new string[cnt];
            foreach (DataTable table in dsSave.Tables)
            {
                if (table.TableName == "IssuedUnit")
                {
                    dt[intCount] = Utility.AppendLastUpdateInformation(table, lastUpdateFunctionId);
                    sprocArray[intCount] = "dbo.spUpdateIssuedUnit";
                }
                else if (table.TableName == "ExceptionReturnedUnit")
                {
                    dt[intCount] = table;
                    sprocArray[intCount] = "dbo.spInsertExceptionReturnIssuedUnit";
                }
                else if (table.TableName == "WorkloadEvent")
                {
                    dt[intCount] = Utility.AppendLastUpdateInformation(table, lastUpdateFunctionId);
                    sprocArray[intCount] = "dbo.spInsertWorkloadEvents";
                }
                else if (table.TableName == "MessageLog")
                {
                    dt[intCount] = table;
                    sprocArray[intCount] = "dbo.spHL7InsertMessageLog";
                }
                // The index moves forward for every table, matched or not, so dt and sprocArray
                // stay aligned with the order of dsSave.Tables.
                intCount += 1;
            }
            recordsAffected = sp.TransactionalGetValue(sprocArray, dt);
            // As in the other save methods, only a result of 0 from the transactional call counts
            // as success.
            return (recordsAffected == 0);
        }
        /// <summary>
        /// Both list lookups send only the logged-on division and return the first result table.
        /// </summary>
        public static DataTable GetIssueToLocations()
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@divisioncode", SqlDbType.Char)
            };
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            DataSet ds = StoredProcedure.GetData("dbo.spGetIssueToLocationList", parameters);
            return ds.Tables[0];
        }
        public static DataTable GetPhysicianList()
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@divisioncode", SqlDbType.Char)
            };
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            DataSet ds = StoredProcedure.GetData("dbo.spGetPhysicianList", parameters);
            return ds.Tables[0];
        }
    }
}
