/*
 * Reads lab tests and specimen test thresholds for the logged-on division, and saves lab test
 * changes. The save runs lists of procedure names and tables, built by the caller, in one
 * transactional call. GetLabTests loosens the ReportTypeId column and accepts changes before
 * returning. Callers can then edit the table, and only later edits show up as changes.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using renrelio.vbecs.Common; 

namespace renrelio.vbecs.DAL
{
    public class LabTest
    {
        public static System.Data.DataTable GetLabTests(int reportTypeId)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@reporttypeid", SqlDbType.Int),
                new SqlParameter("@divisioncode", SqlDbType.Char)
            };
            parameters[0].Value = reportTypeId;
            parameters[1].Value = LogonUser.LogonUserDivisionCode;
            DataSet ds = StoredProcedure.GetData("dbo.spGetLabTests", parameters);
            // With auto-increment off and nulls allowed, rows added later can leave ReportTypeId
            // unset or supply their own value instead of getting generated numbers.
            ds.Tables[0].Columns["ReportTypeId"].AutoIncrement = false;
            ds.Tables[0].Columns["ReportTypeId"].AllowDBNull = true;
            // Accepting changes marks the loaded rows as unchanged, so only edits made after this
            // point are seen as modifications.
            ds.Tables[0].AcceptChanges();
            return ds.Tables[0];
        }

        public static DataTable GetSpecimenTestThresholds(int componentClassID, string labTestID)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@componentclassid", SqlDbType.Int),
                new SqlParameter("@labtestid", SqlDbType.VarChar),
                new SqlParameter("@divisioncode", SqlDbType.Char)
            };
            parameters[0].Value = componentClassID;
            parameters[1].Value = labTestID;
            parameters[2].Value = LogonUser.LogonUserDivisionCode;
            DataSet ds = StoredProcedure.GetData("dbo.spGetSpecimenTestThresholds", parameters);
            return ds.Tables[0];
        }

        

        /// <summary>
        /// This function calls sproc which saves LabTestBO data.
        /// </summary>
        public static void SaveLabTests(System.Collections.ArrayList sprocArrayList, System.Collections.ArrayList dtArrayList)
        {
            StoredProcedure sp = new StoredProcedure();
            // The two lists pair procedures with tables by position, as supplied by the caller.
            // The integer result is discarded, so the caller gets no success flag. Only an
            // exception from the call signals failure.
            int lvResult = sp.TransactionalGetValue(sprocArrayList, dtArrayList);
        }

    }
}
