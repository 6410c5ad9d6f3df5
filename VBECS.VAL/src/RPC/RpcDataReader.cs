using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL.VAL.RPC
{
    /// <summary>
    /// Get data from the Vista RPC Data database.
    /// </summary>
    public class RpcDataReader
    {
        internal static string workStationID = System.Environment.MachineName;
        /// <summary>
        /// This is built once when the type initializes, so a config change after first use is not
        /// picked up unless DBConnectionString is set. A "workstation id" given in the configured
        /// string comes later and takes precedence.
        /// </summary>
        internal static string dbConnectionString = "workstation id=" + workStationID + ";" + VbecsConfig.Current.PrimaryDbConnectionString;

        /// <summary>
        /// SQL DB Connect String.
        /// </summary>
        internal static string DBConnectionString
        {
            get { return dbConnectionString; }

            set { dbConnectionString = value; }
        }

        /// <summary>
        /// Gets database results for a stored procedure taking parameters.
        /// </summary>
        /// <param name="sprocName">Stored procedure name</param>
        /// <param name="parameters">Array of SQL parameters</param>
        /// <returns>Database results from stored procedure with parameters</returns>
        public static string GetXmlData(string sprocName, params SqlParameter[] parameters)
        {
            // Only null is checked here, and an empty name fails only when the command executes.
            if (sprocName == null)
            {
                throw new ArgumentNullException("sprocName");
            }

            SqlCommand command = new SqlCommand(sprocName);
            command.CommandType = CommandType.StoredProcedure;

            // The command is new and has no parameters yet, so this clear is a no-op.
            command.Parameters.Clear();

            foreach (SqlParameter parameter in parameters)
            {
                // Parameters whose Value is null are dropped rather than sent as DBNull, so the
                // procedure falls back to its default for them or fails if the parameter is
                // required.
                if (parameter.Value != null)
                {
                    command.Parameters.Add(parameter);
                }
            }

            return GetData(command);
        }

        /// <summary>
        /// Get database results for a stored procedure.
        /// </summary>
        /// <param name="sprocName">stored procedure name</param>
        /// <returns>Database results from stored procedure</returns>
        public static string GetXmlData(string sprocName)
        {
            if (sprocName == null)
            {
                throw new ArgumentNullException("sprocName");
            }

            SqlCommand command = new SqlCommand(sprocName);
            command.CommandType = CommandType.StoredProcedure;

            return GetData(command);
        }

        /// <summary>
        /// Executes a passed in database command.
        /// </summary>
        /// <param name="command">SQL command</param>
        /// <returns>Database results from executing the command</returns>
        private static string GetData(SqlCommand command)
        {
            using (SqlConnection connection = new SqlConnection(DBConnectionString))
            {
                command.Connection = connection;

                command.Connection.Open();

                SqlDataReader reader;
                StringBuilder sb = new StringBuilder();

                // The reader is not in a using block, so an exception while reading leaves it to
                // be cleaned up when the connection is disposed.
                reader = command.ExecuteReader();

                while (reader.Read())
                {
                    // Only the first column of each row is read. Large XML results are split
                    // across rows, and appending the rows in order rebuilds the full document. No
                    // rows give an empty string.
                    sb.Append(reader.GetValue(0));
                }

                reader.Close();

                // The connection is closed explicitly even though the using block would also
                // dispose it.
                command.Connection.Close();

                return sb.ToString();
            }
        }
    }
}
