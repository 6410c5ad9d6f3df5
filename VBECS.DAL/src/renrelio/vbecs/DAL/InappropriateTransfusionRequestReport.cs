/*
 * Loads the inappropriate transfusion request report and a row-count estimate for it from stored
 * procedures, both scoped to the logged-on user's division. GetReportData returns the procedure's
 * result sets as one named DataSet with four named tables. GetRecordCountEstimate sends the same
 * date range and division to a separate count procedure and returns its integer result. The dates
 * are passed through as given.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	///   Contains the business operations with respect to the Inappropriate 
	///   Transfusion Request Report.
	/// </summary>
    public class InappropriateTransfusionRequestReport
    {
        public static DataSet GetReportData(DateTime reportStartDate, DateTime reportEndDate)
        {
            // The three parameters are matched by position: index 0 is the start date, 1 is the
            // end date and 2 is the division code set below.
            SqlParameter[] spArray = new SqlParameter[]
            {
                new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime),
                new SqlParameter("@divisioncode", SqlDbType.Char)
            };
            spArray[0].Value = reportStartDate;
            spArray[1].Value = reportEndDate;
            spArray[2].Value = LogonUser.LogonUserDivisionCode;
            DataSet ds = StoredProcedure.GetData("dbo.spGetInappropriateTransfusionRequests", spArray);
            ds.DataSetName = "InappropriateTransfusionRequests";
            // The names are assigned by position, so the procedure must return at least four
            // result sets in this order (surgical, non-surgical, MSBOS recommendations, testing
            // thresholds). If it returns fewer, indexing a missing table throws before the DataSet
            // is returned.
            ds.Tables[0].TableName = "InappropriateSurgicalRequests";
            ds.Tables[1].TableName = "InappropriateNonSurgicalRequests";
            ds.Tables[2].TableName = "DivisionMsbosRecommendations";
            ds.Tables[3].TableName = "DivisionTestingThresholds";
            return ds;
        }

        public static int GetRecordCountEstimate(DateTime reportStartDate, DateTime reportEndDate)
        {
            SqlParameter[] spArray = new SqlParameter[]
            {
                new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime),
                new SqlParameter("@divisioncode", SqlDbType.Char)
            };
            spArray[0].Value = reportStartDate;
            spArray[1].Value = reportEndDate;
            spArray[2].Value = LogonUser.LogonUserDivisionCode;
            StoredProcedure sp = new StoredProcedure();
            // The count comes from the procedure's integer result through StoredProcedure, not
            // from counting rows here, so it stays cheap to call before loading the full report.
            int count = sp.GetIntReturnValue("dbo.spGetInappropriateTransfusionRequestReportCount", spArray);
            return count;
        }
    }
}
