/*
 * Reads the issue/return summary report and its record total through two stored procedures that
 * take the same date range and division code. Unlike most lookups in this layer, the division is
 * supplied by the caller rather than read from LogonUser. The count method sums a Total column
 * over the count procedure's rows. The report method returns the first result table under a fixed
 * name.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	///  IssueReturnReport performs the business rules for the 
	///  Issue Return Summary Report.
	/// </summary>
    public class IssueReturnReport
    {
        public static int GetIssueReturnReportCount(DateTime startDate, DateTime endDate, string divisionCode)
        {
            int total = 0;
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime),
                new SqlParameter("@divisionCode", SqlDbType.Char),
            };
            parameters[0].Value = startDate;
            parameters[1].Value = endDate;
            parameters[2].Value = divisionCode;
            DataTable table = StoredProcedure.GetData("dbo.spGetReportIssuedReturnedUnitCount", parameters).Tables[0];

            //Add the issued and returned counts together
            foreach (DataRow row in table.Rows)
            {
                // Each row carries one partial count, and the rows are summed. For example, rows
                // with Total 5 and 3 give 8, and an empty table gives 0. The cast needs Total to
                // be a non-null int in every row.
                total = total + (int)row["Total"];
            }
            return total;
        }
        public static DataTable GetIssueReturnReport(DateTime startDate, DateTime endDate, string divisionCode)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime),
                new SqlParameter("@divisionCode", SqlDbType.Char),
            };
            parameters[0].Value = startDate;
            parameters[1].Value = endDate;
            parameters[2].Value = divisionCode;
            DataTable table = StoredProcedure.GetData("dbo.spGetReportIssuedReturnedUnit", parameters).Tables[0];
            // Naming the table gives the report consumer a fixed table name to bind to.
            table.TableName = "IssueReturnReport";

            return table;
        }
    }
}
