using System;
using System.Data;
using System.Data.SqlClient;
using renrelio.vbecs.ExceptionManagement;

namespace renrelio.vbecs.Common
{
    /// <summary>
    /// Provides capabilities to execute a stored procedure and simpler parameter setup.
    /// </summary>
    /// <remarks>
    /// It ensures there is a return value parameter with a default name of ReturnValue in place.
    /// Simplifies parameter definition with static methods for generic name/value pairs and the most common LastUpdateUser parameter.
    /// </remarks>
    public class StoredProcedure
    {
        /// <summary>
        /// The type of connection for VBECS or other databases
        /// </summary>
        private ConnectionType _connectionType;

        /// <summary>
        /// The parameter name prefix used by SQL Server to reference defined parameters
        /// </summary>
        private const string PARAM_NAME_PREFIX = "@";

        /// <summary>
        /// Name of the data table column that contains the name of the VBECS user who last updated the row.
        /// </summary>
        private static readonly string LAST_UPDATE_USER_PARAMETER_NAME = PARAM_NAME_PREFIX + "LastUpdateUser";

        /// <summary>
        /// A const is a compile-time value, so it is usable here even though it is declared further
        /// down.
        /// </summary>
        private static readonly string LAST_UPDATE_DATE_PARAMETER_NAME = PARAM_NAME_PREFIX + LAST_UPDATE_DATE_COLUMN_NAME;

        /// <summary>
        /// Name of the return value parameter.
        /// </summary>
        private const string RETURN_VALUE_PARAMETER_NAME = "ReturnValue";

        /// <summary>
        /// Name of the most commonly used last update user database table column.
        /// </summary>
        private const string LAST_UPDATE_USER_COLUMN_NAME = "LastUpdateUser";

        /// <summary>
        /// Name of the most commonly used last update date database table column.
        /// </summary>
        private const string LAST_UPDATE_DATE_COLUMN_NAME = "LastUpdateDate";

        /// <summary>
        /// Value that the stored procedure RAISEERROR method uses to indicate a concurrency violation has occurred between the time data was selected and
        /// when an attempt was made to update the row(s) that were read.
        /// </summary>
        private const int ROW_VERSION_VIOLATION_SQL_ERROR_NUMBER = 50001;

        /// <summary>
        /// SQL primary key violation error number.
        /// </summary>
        private const int PRIMARY_KEY_VIOLATION_SQL_ERROR_NUMBER = 2627;

        /// <summary>
        /// SQL Unique Index violation error number.
        /// </summary>
        private const int UNIQUE_INDEX_VIOLATION_SQL_ERROR_NUMBER = 2601;

        /// <summary>
        /// SQL Query Timeout error number.
        /// </summary>
        private const int QUERY_TIMEOUT_SQL_ERROR_NUMBER = -2;

        /// <summary>
        /// These are compared against SqlException.Class converted to a string, not against
        /// numbers.
        /// </summary>
        private const string SQL_CONNECTION_LOST = "20";
        private const string SQL_NETWORK_ERROR = "40";
        private const string SQL_AG_UNAVAILABLE = "14";


        #region Constructors...
        /// <summary>
        /// Defaults to VBECS database connection.
        /// </summary>
        public StoredProcedure()
            : this(ConnectionType.VBECS)
        {
        }

        /// <summary>
        /// The override is used only for ConnectionType.SettingsReader. For every other type the
        /// primary VBECS connection string applies, even when a string is passed in.
        /// </summary>
        private string _overrideConnectionString = string.Empty;
        /// <summary>
        /// Used for overriding the vbecs connection to a different database
        /// </summary>
        /// <param name="connectionType"></param>
        public StoredProcedure(ConnectionType connectionType)
        {
            _connectionType = connectionType;
        }

        /// <summary>
        /// Overloaded constructor for overriding the connection string
        /// </summary>
        /// <param name="connectionType"></param>
        /// <param name="dbConnString"></param>
        public StoredProcedure(ConnectionType connectionType, string dbConnString)
        {
            _connectionType = connectionType;
            _overrideConnectionString = dbConnString;
        }
        #endregion


        #region Public methods...

        /// <summary>
        /// Wraps SQL data access exceptions (SQL exception) into application specific exceptions.
        /// </summary>
        /// <param name="sourceXcp">Source exception that needs to be wrapped.</param>
        /// <returns>An instance of <c>BaseApplicationException</c> that is thrown as a wrapper for the source exception.</returns>
        private static BaseApplicationException WrapSqlExceptionIntoAppSpecificException(SqlException sourceXcp)
        {
            if (sourceXcp == null)
            {
                throw new ArgumentNullException("sourceXcp");
            }

            // Only the first error in the collection decides the mapping. Any later errors are not
            // examined.
            if (sourceXcp.Errors.Count > 0)
            {
                // Check if the update/insert/delete failed due to row version violation; 
                // that is, failure due to the fact that the row(s) that needed to be updated was recently updated by another user.
                // User is trying to update using out-dated data.

                if (sourceXcp.Errors[0].Number == ROW_VERSION_VIOLATION_SQL_ERROR_NUMBER)
                {
                    throw new RowVersionException(StrRes.SysErrMsg.Common.DataNotSaved("Data ").ResString);
                }

                if (sourceXcp.Errors[0].Number == PRIMARY_KEY_VIOLATION_SQL_ERROR_NUMBER ||
                    sourceXcp.Errors[0].Number == UNIQUE_INDEX_VIOLATION_SQL_ERROR_NUMBER)
                {
                    throw new UniqueDatabaseConstraintViolatedException(sourceXcp.Errors[0].Message, sourceXcp);
                }

                // This is checked last, so a first error that is a row version or key violation
                // takes priority over a timeout.
                if (IsSQLQueryTimeout(sourceXcp))
                {
                    throw new SqlTimeoutException();
                }
            }

            // Default error handling...a Data Access Layer Exception in all other un-handled cases.
            throw new DataAccessLayerException(StrRes.SysErrMsg.Common.DataSaveError(
                Utility.ParseStringwithSpaces(System.Reflection.MethodBase.GetCurrentMethod().Name),
                sourceXcp.Message, sourceXcp).ResString,
                sourceXcp);
        }

        /// <summary>
        /// Runs the provided stored procedure to get data with the parameters provided.
        /// </summary>
        /// <param name="storedProcName">Name of the stored procedure to run.</param>
        /// <param name="parameters">Parameters to pass to the stored procedure.</param>
        /// <returns>The only data table returned by the stored procedure and with run with provided parameters.</returns>
        public static DataTable GetDataTable(string storedProcName, params SqlParameter[] parameters)
        {
            if (storedProcName == null)
            {
                throw new ArgumentNullException("storedProcName");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // A new default instance is created per call, so it always reads through the VBECS
            // connection.
            StoredProcedure sp = new StoredProcedure();
            return sp.RunGetDT(storedProcName, parameters);
        }

        /// <summary>
        /// The settings reader always runs spGetVbecsSiteList against the connection string
        /// supplied here, with a fixed 90-second timeout.
        /// </summary>
        public static DataTable GetVBECSSettingsTable(string supportDbConn, params SqlParameter[] parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            StoredProcedure sp = new StoredProcedure(ConnectionType.SettingsReader, supportDbConn);
            return sp.RunGetDT("spGetVbecsSiteList", parameters);
        }

        /// <summary>
        /// Verify that one and only one row is returned.
        /// </summary>
        public static DataRow GetSingleDataRow(string storedProcName, params SqlParameter[] parameters)
        {
            DataTable dt = GetDataTable(storedProcName, parameters);

            // Exactly one row is accepted. Both zero rows and several rows throw, and the count
            // goes into the message.
            if (dt.Rows.Count != 1) //This method expects single row only.
            {
                throw new DataAccessLayerException(
                    StrRes.SysErrMsg.Common.InsufficientNumberOfDataRowsFoundWhileExpectingSingleRow(storedProcName,
                    dt.Rows.Count).ResString);
            }

            return dt.Rows[0];
        }

        /// <summary>
        /// Run a stored procedure expecting a single row result.
        /// </summary>
        public static DataRow GetSingleDataRow(string storedProcName)
        {
            if (storedProcName == null)
            {
                throw new ArgumentNullException("storedProcName");
            }

            StoredProcedure sp = new StoredProcedure();
            return sp.RunGetDataRow(storedProcName);
        }

        /// <summary>
        /// Run a stored procedure that returns a DataSet.
        /// </summary>
        public static DataSet GetData(string storedProcName, params SqlParameter[] parameters)
        {
            if (storedProcName == null)
            {
                throw new ArgumentNullException("storedProcName");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            StoredProcedure sp = new StoredProcedure();
            return sp.RunGetDS(storedProcName, parameters);
        }

        public static DataSet GetData(string storedProcName, ConnectionType connType, params SqlParameter[] parameters)
        {
            if (storedProcName == null)
            {
                throw new ArgumentNullException("storedProcName");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // Only SettingsReader changes the connection. Other types still use the primary VBECS
            // connection and the fixed 90-second timeout.
            StoredProcedure sp = new StoredProcedure(connType);
            return sp.RunGetDS(storedProcName, parameters);
        }

        /// <summary>
        /// Overload of GetData that takes no parameters at all.
        /// </summary>
        public static DataSet GetData(string storedProcName)
        {
            if (storedProcName == null)
            {
                throw new ArgumentNullException("storedProcName");
            }
            StoredProcedure sp = new StoredProcedure();
            return sp.RunGetDS(storedProcName);
        }

        /// <summary>
        /// Runs the provided stored procedure to get the return value parameter with the parameters provided.
        /// </summary>
        /// <param name="storedProcName">Name of the stored procedure to run.</param>
        /// <param name="parameters">Named parameters and their values.</param>
        /// <returns>Return value of the stored procedure after the stored procedure runs with the provided parameters.</returns>
        public bool GetBoolReturnValue(string storedProcName, params SqlParameter[] parameters)
        {
            if (storedProcName == null)
            {
                throw new ArgumentNullException("storedProcName");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // Convert.ToBoolean maps 0 to false and any other int to true.
            return Convert.ToBoolean(RunGetReturnValue(storedProcName, parameters));
        }

        /// <summary>
        /// Dynamically call any stored procedure taking a data table parameter (which contains a data row for each execution)
        /// and retrieve the return value.
        /// </summary>
        internal bool GetBoolReturnValue(string storedProcName, DataTable dataTable)
        {
            if (storedProcName == null)
            {
                throw new ArgumentNullException("storedProcName");
            }

            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            return Convert.ToBoolean(RunGetReturnValue(storedProcName, dataTable));
        }

        /// <summary>
        /// Executes the provided stored procedure to get the return value parameter with the parameters provided.
        /// </summary>
        /// <param name="storedProcName">Name of the stored procedure to run.</param>
        /// <param name="parameters">Named parameters and their values.</param>
        /// <returns>Return value of the stored procedure after the stored procedure is executed with the provided parameters.</returns>
        public int GetIntReturnValue(string storedProcName, params SqlParameter[] parameters)
        {
            if (storedProcName == null)
            {
                throw new ArgumentNullException("storedProcName");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // The procedure's RETURN value, not a row count or a result set value.
            return Convert.ToInt32(RunGetReturnValue(storedProcName, parameters));
        }

        /// <summary>
        /// Dynamically call any stored procedure taking a data table parameter (which contains a data row for each execution)
        /// and retrieve the return value.
        /// </summary>
        internal int GetIntReturnValue(string storedProcName, DataTable dataTable)
        {
            if (storedProcName == null)
            {
                throw new ArgumentNullException("storedProcName");
            }

            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            return Convert.ToInt32(RunGetReturnValue(storedProcName, dataTable));
        }

        /// <summary>
        /// Dynamically call any stored procedure taking a data table parameter (which contains a data row for each execution)
        /// and retrieve the return value.
        /// </summary>
        /// <param name="storedProcNames">List of stored procedures to be executed.</param>
        /// <param name="dataTables">Tables containing parameters to be used for corresponding stored procedure executions.</param>
        public int TransactionalGetValue(System.Collections.IEnumerable storedProcNames,
            System.Collections.IEnumerable dataTables)
        {
            if (storedProcNames == null)
            {
                throw new ArgumentNullException("storedProcNames");
            }

            if (dataTables == null)
            {
                throw new ArgumentNullException("dataTables");
            }

            return ExecuteTransactionalWorkUnit(
                new EnumeratorsBasedWorkUnit(storedProcNames, dataTables));
        }

        /// <summary>
        /// Runs any stored procedure taking a data table parameter (which contains a data row for each execution)
        /// within a transaction and retrieves the return value.
        /// </summary>
        public int TransactionalGetValue(string storedProcName, DataTable dataTable)
        {
            if (storedProcName == null)
            {
                throw new ArgumentNullException("storedProcName");
            }

            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            return ExecuteTransactionalWorkUnit(
                new DataTableBasedWorkUnit(storedProcName, dataTable));
        }

        /// <summary>
        /// Runs a stored procedure taking a data row parameter
        /// within a transaction and retrieves the return value.
        /// </summary>
        public int TransactionalGetValue(string storedProcName, DataRow dataRow)
        {
            if (storedProcName == null)
            {
                throw new ArgumentNullException("storedProcName");
            }

            if (dataRow == null)
            {
                throw new ArgumentNullException("dataRow");
            }

            return ExecuteTransactionalWorkUnit(
                new SingleCallDataRowBasedWorkUnit(storedProcName, dataRow));
        }

        /// <summary>
        /// Runs a stored procedure taking a array of sql parameters
        /// within a transaction and retrieves the return value.
        /// </summary>
        public int TransactionalGetValue(string storedProcName, params SqlParameter[] parameters)
        {
            if (storedProcName == null)
            {
                throw new ArgumentNullException("storedProcName");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            return ExecuteTransactionalWorkUnit(
                new SingleCallParamBasedWorkUnit(storedProcName, parameters));
        }

        /// <summary>
        /// Dynamically call any stored procedure taking a data table parameter (which contains a data row for each execution)
        /// within a transaction and retrieve the return value. Do not add LastUpdateDate or LastUpdateUser to SqlCommand.
        /// </summary>
        public int SimpleTransactionalGetValue(string storedProcName, DataTable dataTable)
        {
            if (storedProcName == null)
            {
                throw new ArgumentNullException("storedProcName");
            }

            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            return ExecuteTransactionalWorkUnit(
                new SimpleDataTableBasedWorkUnit(storedProcName, dataTable));
        }

        /// <summary>
        /// Dynamically call any stored procedure taking a data table parameter (which contains a data row for each execution)
        /// within a transaction and retrieve the return value. Do not add LastUpdateDate or LastUpdateUser to SqlCommand.
        /// </summary>
        public int SimpleTransactionalGetValue(System.Collections.IEnumerable storedProcNames,
            System.Collections.IEnumerable dataTables)
        {
            if (storedProcNames == null)
            {
                throw new ArgumentNullException("storedProcNames");
            }

            if (dataTables == null)
            {
                throw new ArgumentNullException("dataTables");
            }

            return ExecuteTransactionalWorkUnit(
                new SimpleEnumeratorsBasedWorkUnit(storedProcNames, dataTables));
        }

        /// <summary>
        /// Dynamically call any stored procedure taking no parameters within a transaction and retrieve the return value.
        /// Do not add LastUpdateDate or LastUpdateUser to SqlCommand.
        /// </summary>
        public int SimpleTransactionalGetValue(string storedProcedureName)
        {
            if (storedProcedureName == null)
            {
                throw new ArgumentNullException("storedProcedureName");
            }

            return ExecuteTransactionalWorkUnit(
                new SimpleWorkUnit(storedProcedureName));
        }

        /// <summary>
        /// Convenience method for passing the current databases LastUpdateUser column.
        /// </summary>
        public static SqlParameter MakeLastUpdateUserSqlParam()
        {
            // This will always be how we convey the userid...we always need "LastUpdateUser"...make it a constant.
            SqlParameter param = new SqlParameter(LAST_UPDATE_USER_PARAMETER_NAME, LogonUser.LogonUserName);
            // The user name is sent as a Unicode string.
            param.DbType = DbType.String;
            return param;
        }

        /// <summary>
        /// Convenience method for creating SQL parameters.
        /// </summary>
        public static SqlParameter MakeParameter(string parameterName, object parameterValue)
        {
            // The value must not be null, because its runtime type picks the SQL type.
            // DBNull.Value has a type and can be passed.
            SqlParameter param = new SqlParameter(parameterName, Utility.GetColumnType(parameterValue.GetType()));

            param.Value = parameterValue;
            return param;
        }

        /// <summary>
        /// Convenience method for creating SQL parameters.
        /// </summary>
        public static SqlParameter MakeParameter(string parameterName, object parameterValue, SqlDbType sqlDbType)
        {
            // The SQL type is given explicitly, so a null or DBNull value is allowed here.
            SqlParameter param = new SqlParameter(parameterName, sqlDbType);

            param.Value = parameterValue;
            return param;
        }
        #endregion

        #region Private methods...
        /// <summary>
        /// Generates a new SQL Connection, using the appropriate connection string based on ConnectionType.
        /// </summary>
        private SqlConnection GetNewConnection()
        {
            // Only SettingsReader uses the override string. With the default empty string, the
            // connection cannot be opened.
            if (_connectionType == ConnectionType.SettingsReader)
            {
                return new SqlConnection(_overrideConnectionString);
            }

            return new SqlConnection(VbecsConfig.Current.PrimaryDbConnectionString);
        }

        /// <summary>
        /// Executes stored procedure and populates a dataset
        /// with the results.  It does not add a LastUpdateDate or LastUpdateUser parameter,
        /// the client must pass these when they are needed.
        /// </summary>
        /// <param name="storedProcName">Name of the stored procedure to call.</param>
        /// <param name="parameters">List of database parameters for the stored procedure.</param>
        /// <returns>DataSet containing results of stored procedure call.</returns>
        private DataSet RunGetDS(string storedProcName, params SqlParameter[] parameters)
        {
            // FxCop - Created local instance of dataset to resolve: CA2000 FxCop error. 
            //          ShadowFilesCopiedLocally
            DataSet dataSetLocal = new DataSet();
            // Turned off so that constraints imported with AddWithKey are not enforced while the
            // caller edits the returned data.
            dataSetLocal.EnforceConstraints = false;

            PopulateDataObject(storedProcName, parameters, dataSetLocal);

            // Ensure that the stored procedure returned at least one table.
            if (dataSetLocal.Tables.Count == 0)
            {
                throw new DataAccessLayerException(
                    StrRes.SysErrMsg.Common.NoTablesFoundException(
                        Utility.ParseStringwithSpaces(
                            System.Reflection.MethodBase.GetCurrentMethod().Name)).ResString);
            }

            // Ensure that data tables in the data set are not set as read only.

            foreach (DataTable locDataTable in dataSetLocal.Tables)
            {
                // The constraints AddWithKey created are removed, and read-only columns such as
                // identity or computed ones become editable.
                locDataTable.Constraints.Clear();
                MakeDataTableColumnsWritable(locDataTable);
            }

            return dataSetLocal;
        }

        /// <summary>
        /// Executes stored procedure and populates a dataset
        /// with the results
        /// </summary>
        /// <param name="storedProcName">Name of the stored procedure to call</param>
        /// <returns>DataSet containing results of stored procedure call</returns>
        private DataSet RunGetDS(string storedProcName)
        {
            // FxCop - Created local instance of dataset to resolve: CA2000 FxCop error. 
            //          ShadowFilesCopiedLocally
            DataSet dataSetLocal = new DataSet();
            // Turned off so that constraints imported with AddWithKey are not enforced while the
            // caller edits the returned data.
            dataSetLocal.EnforceConstraints = false;

            PopulateDataObject(storedProcName, dataSetLocal);

            // Ensure that the stored procedure returned at least one table.
            if (dataSetLocal.Tables.Count == 0)
            {
                throw new DataAccessLayerException(
                    StrRes.SysErrMsg.Common.NoTablesFoundException(
                        Utility.ParseStringwithSpaces(
                            System.Reflection.MethodBase.GetCurrentMethod().Name)).ResString);
            }

            // Ensure that data tables in the data set are not set as read only.

            foreach (DataTable locDataTable in dataSetLocal.Tables)
            {
                // The constraints AddWithKey created are removed, and read-only columns such as
                // identity or computed ones become editable.
                locDataTable.Constraints.Clear();
                MakeDataTableColumnsWritable(locDataTable);
            }

            return dataSetLocal;
        }

        /// <summary>
        /// Runs any stored procedure taking no parameters and retrieve the value returned in a DataRow
        /// </summary>
        private DataRow RunGetDataRow(string storedProcName)
        {
            // FxCop - Created local instance of dataset to resolve: CA2000 FxCop error. 
            //          ShadowFilesCopiedLocally
            DataSet dataSetLocal = new DataSet();
            dataSetLocal.EnforceConstraints = false;

            PopulateDataObject(storedProcName, dataSetLocal);

            // Verify that one and only one table stored procedure was returned as a result of 
            // execution of the stored procedure.
            if (dataSetLocal.Tables.Count > 0)
            {
                if (dataSetLocal.Tables.Count > 1)
                {
                    throw new DataAccessLayerException(dataSetLocal.Tables.Count +
                        " tables returned by " + storedProcName +
                        ".  One table was expected.");
                }

                if (dataSetLocal.Tables[0].Rows.Count > 1)
                {
                    throw new DataAccessLayerException(dataSetLocal.Tables[0].Rows.Count +
                        " rows returned by " + storedProcName + ".  One row was expected.");
                }

                if (dataSetLocal.Tables[0].Rows.Count == 0)
                {
                    return null;
                }

                // Ensure that the data table is not set as read only.
                MakeDataTableColumnsWritable(dataSetLocal.Tables[0]);
                return dataSetLocal.Tables[0].Rows[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Ensure that all of the data table's columns are added/updatable.
        /// </summary>
        private static void MakeDataTableColumnsWritable(DataTable dataTable)
        {
            foreach (DataColumn locColumn in dataTable.Columns)
            {
                if (locColumn.ReadOnly)
                {
                    locColumn.ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Prepares SQL stored procedure call for later execution.
        /// </summary>
        /// <param name="conn">VBECS database connection to use for executing the SQL stored procedure call.</param>
        /// <param name="storedProcName">Name of the stored procedure to be prepared.</param>
        /// <param name="parameters">Database parameters for the stored procedure.</param>
        private SqlCommand PrepareSqlGetCommand(SqlConnection conn, string storedProcName,
            SqlParameter[] parameters)
        {
            if (conn == null)
            {
                throw new ArgumentNullException("conn");
            }

            SqlCommand cmd = conn.CreateCommand();
            cmd.CommandText = storedProcName;
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.CommandTimeout = DBQueryTimeout;

            // The caller's SqlParameter instances become attached to this command.
            foreach (SqlParameter parameter in parameters)
            {
                cmd.Parameters.Add(parameter);
            }

            // The return value parameter is added after the caller's parameters. Callers therefore
            // must not pass their own parameter named ReturnValue.
            cmd.Parameters.Add(MakeReturnValueSqlParam());

            return cmd;
        }

        /// <summary>
        /// Prepares SQL stored procedure call for later execution.
        /// </summary>
        /// <param name="conn">VBECS database connection to use for executing the SQL stored procedure call.</param>
        /// <param name="storedProcName">Name of the stored procedure to be prepared.</param>
        private SqlCommand PrepareSqlGetCommand(SqlConnection conn, string storedProcName)
        {
            if (conn == null)
            {
                throw new ArgumentNullException("conn");
            }

            SqlCommand cmd = conn.CreateCommand();
            cmd.CommandText = storedProcName;
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.CommandTimeout = DBQueryTimeout;

            cmd.Parameters.Add(MakeReturnValueSqlParam());

            return cmd;
        }

        /// <summary>
        /// Executes stored procedure and populates a data table
        /// with the results.  It does not add a LastUpdateDate or LastUpdateUser parameter,
        /// the client must pass these when they are needed.
        /// </summary>
        /// <param name="storedProcName">Name of the stored procedure to call.</param>
        /// <param name="parameters">List of database parameters for the stored procedure.</param>
        /// <returns>Data table containing results of stored procedure call.</returns>
        private DataTable RunGetDT(string storedProcName, params SqlParameter[] parameters)
        {
            // FxCop - Created local instance of dataTable to resolve: CA2000 FxCop error. 
            //          ShadowFilesCopiedLocally
            DataTable dtSource = new DataTable();

            PopulateDataObject(storedProcName, parameters, dtSource);

            // Ensure that the data table is not set as read only.
            MakeDataTableColumnsWritable(dtSource);
            // Clearing the key constraints that AddWithKey imported lets callers add or change
            // rows without tripping uniqueness checks.
            dtSource.Constraints.Clear();

            return dtSource;
        }

        /// <summary>
        /// Populates a DataSet of DataTable with the execution output of a given stored procedure.
        /// </summary>
        /// <param name="storedProcName">Name of the stored procedure to be executed.</param>
        /// <param name="parameters">Database parameters to be used for the stored procedure.</param>
        /// <param name="dataObject">The DataSet or DataTable to be populated.</param>
        private object PopulateDataObject(
            string storedProcName,
            SqlParameter[] parameters,
            object dataObject)
        {
            try
            {
                using (SqlConnection conn = GetNewConnection())
                {
                    SqlCommand cmd = PrepareSqlGetCommand(conn, storedProcName, parameters);
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        // AddWithKey also imports primary key and constraint information from the
                        // result schema. Those constraints are cleared afterwards so callers can
                        // edit and add rows freely.
                        da.MissingSchemaAction = MissingSchemaAction.AddWithKey;

                        conn.Open();
                        if (dataObject is DataTable)
                        {
                            DataTable dtTarget = (DataTable)dataObject;
                            // Any existing constraints are cleared before filling, so rows already
                            // in the table cannot clash with the incoming keys.
                            dtTarget.Constraints.Clear();
                            da.Fill(dtTarget);
                        }
                        else
                        {
                            DataSet dsTarget = (DataSet)dataObject;
                            // Disabled before Fill so that duplicate or partial rows in the result
                            // cannot make Fill fail on constraint checks.
                            dsTarget.EnforceConstraints = false;
                            foreach (DataTable locDataTable in dsTarget.Tables)
                            {
                                locDataTable.Constraints.Clear();
                            }
                            da.Fill(dsTarget);
                        }
                        return dataObject;
                    }
                }
            }
            catch (SqlException exp)
            {
                string errMessage = String.Empty;
                // The flag is true when the failure is a connection error, which is reported as
                // SqlConnectionException with the message of the error last looked at.
                bool conIsOpen = false;
                for (int i = 0; i < exp.Errors.Count; i++)
                {
                    errMessage = exp.Errors[i].Message.ToString();
                    if (IsSQLConnectionError(exp))
                    {
                        conIsOpen = true;
                        break;
                    }
                }

                if (conIsOpen)
                {
                    throw new SqlConnectionException(errMessage);
                }

                // Any other SqlException leaves this method unchanged, without being wrapped.
                if (IsSQLQueryTimeout(exp))
                {
                    throw new SqlTimeoutException();
                }

                // Re-throw...I guess
                throw;
            }
        }

        /// <summary>
        /// Populates a DataSet with the execution output of a given stored procedure.
        /// </summary>
        /// <param name="storedProcName">Name of the stored procedure to be executed</param>
        /// <param name="dataObject">The DataSet </param>        
        private object PopulateDataObject(string storedProcName, object dataObject)
        {
            try
            {
                using (SqlConnection conn = GetNewConnection())
                {
                    SqlCommand cmd = PrepareSqlGetCommand(conn, storedProcName);
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        da.MissingSchemaAction = MissingSchemaAction.AddWithKey;

                        conn.Open();
                        if (dataObject is DataTable)
                        {
                            DataTable dtTarget = (DataTable)dataObject;
                            dtTarget.Constraints.Clear();
                            da.Fill(dtTarget);
                        }
                        else
                        {
                            DataSet dsTarget = (DataSet)dataObject;
                            dsTarget.EnforceConstraints = false;
                            foreach (DataTable locDataTable in dsTarget.Tables)
                            {
                                locDataTable.Constraints.Clear();
                            }
                            da.Fill(dsTarget);
                        }
                        return dataObject;
                    }
                }
            }
            catch (SqlException exp)
            {
                string errMessage = String.Empty;
                bool conIsOpen = false;
                for (int i = 0; i < exp.Errors.Count; i++)
                {
                    errMessage = exp.Errors[i].Message.ToString();
                    if (IsSQLConnectionError(exp))
                    {
                        conIsOpen = true;
                        break;
                    }
                }

                if (conIsOpen)
                {
                    throw new SqlConnectionException(errMessage);
                }

                // Any other SqlException leaves this method unchanged, without being wrapped.
                if (IsSQLQueryTimeout(exp))
                {
                    throw new SqlTimeoutException();
                }

                // Re-throw...I guess
                throw;
            }
        }

        /// <summary>
        /// Executes the work unit passed into this method within a SQL transaction.
        /// </summary>
        private int ExecuteTransactionalWorkUnit(ITransactionalWorkUnit workUnit)
        {
            if (workUnit == null)
            {
                throw new ArgumentNullException("workUnit");
            }

            SqlTransaction openTransaction = null;
            SqlConnection openConnection = null;

            try
            {
                openConnection = GetNewConnection();
                openConnection.Open();

                openTransaction = openConnection.BeginTransaction();

                // The work unit runs entirely on this one connection and transaction. Commit
                // happens only after every call in it has succeeded, so a failure part way leaves
                // nothing committed.
                int returnValue = workUnit.Execute(openConnection, openTransaction);

                openTransaction.Commit();

                return returnValue;
            }
            catch (DataAccessLayerException dalXcp)
            {
                // "Deadlock?  Retry...".
                SqlException wrappedSqlXcp = dalXcp.InnerException as SqlException;
                // Error 1205 is treated as a deadlock. It is reported as a RowVersionException,
                // the same way a concurrency violation is, so callers handle both alike.
                bool IsSqlDeadLockXcp = wrappedSqlXcp != null && wrappedSqlXcp.Number == 1205;

                // If we have an active transaction...roll it back.
                if (openTransaction != null)
                {
                    // Rollback happens before any rethrow, so the transaction is ended no matter
                    // which exception leaves this block.
                    openTransaction.Rollback();
                }

                // A DataAccessLayerException that does not wrap a SqlException, for example a
                // non-SQL failure while running the command, is rethrown unchanged.
                if (wrappedSqlXcp == null)
                {
                    throw;
                }

                if (IsSqlDeadLockXcp)
                {
                    throw new RowVersionException(StrRes.SysErrMsg.Common.DataNotSaved("Data ").ResString);
                }

                if (IsSQLConnectionError(wrappedSqlXcp))
                {
                    throw new SqlConnectionException(wrappedSqlXcp.Message);
                }

                if (IsSQLQueryTimeout(wrappedSqlXcp))
                {
                    throw new SqlTimeoutException();
                }

                throw;
            }
            finally
            {
                // Closing also ends any transaction that was neither committed nor rolled back.
                if (openConnection != null)
                {
                    openConnection.Close();
                }
            }
        }

        /// <summary>
        /// Determines if the Query Timeout occurred for SQL using the SQL exception.
        /// </summary>
        /// <param name="trgException">The SQL exception to examine</param>
        /// <returns>Connection Error State</returns>
        private static bool IsSQLQueryTimeout(SqlException trgException)
        {
            // The client raises number -2 when the command timeout elapses. The server never
            // reports it.
            if (trgException.Number == QUERY_TIMEOUT_SQL_ERROR_NUMBER)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Determines if the database connection is currently open using the SQL exception.
        /// </summary>
        /// <param name="trgException">The SQL exception to examine</param>
        /// <returns>Connection Error State</returns>
        private static bool IsSQLConnectionError(SqlException trgException)
        {
            //if Violation of PRIMARY KEY constraint 2627 or Query Timeout exception 
            // then not a connection exception 
            if (trgException.Number == PRIMARY_KEY_VIOLATION_SQL_ERROR_NUMBER 
                || trgException.Number == QUERY_TIMEOUT_SQL_ERROR_NUMBER 
                || trgException.Number == ROW_VERSION_VIOLATION_SQL_ERROR_NUMBER 
                || trgException.Number == UNIQUE_INDEX_VIOLATION_SQL_ERROR_NUMBER)
            {
                return false;
            }

            //Severity class defined by SQL Server; that is, the error severity indicates the type of problem reported. 
            //http://msdn.microsoft.com/en-us/library/ms164086.aspx
            //For SQL 2012 with Windows 2012 With HA failver, all connections are dropped and new connections 
            //are made to the new node; these are Connection reset by peer:socket write error or 
            //Server is in script upgrade mode.Only administrator can connect at this time. 
            //That is, New connections enter the primary automatically, as you might expect, but there might be a 30-ish 
            //second window where new connections will fail with a message when possible "Connection reset by peer:socket write error" 
            //or "Server is in script upgrade mode. Only administrator can connect at this time."
            //The following error occurs as a result of a broken network connection: 
            //Error: 121, Severity: 20

            string errorClassString = trgException.Class.ToString();

            // The severity class is turned into a string and compared with the string constants,
            // so those constants must be written as plain decimal text.
            return errorClassString == SQL_CONNECTION_LOST || errorClassString == SQL_NETWORK_ERROR || errorClassString == SQL_AG_UNAVAILABLE;
        }


        /// <summary>
        /// Generates and populates standard parameters based on the structure of the data table at the specified index.
        /// This includes the standard return value parameter.
        /// </summary>
        private static SqlCommand BuildStandardParamSet(SqlCommand command, DataRow dataRow)
        {
            for (int i = 0; i < dataRow.Table.Columns.Count; i++)
            {
                DataColumn dataColumn = dataRow.Table.Columns[i];

                // Null and DBNull columns get no parameter, so the stored procedure falls back to
                // its own parameter defaults for them. Each remaining column name, prefixed with
                // "@", becomes a parameter name, so column names must match the procedure's
                // parameter names.
                if (dataRow[dataColumn] != null
                    && (dataRow[dataColumn].GetType() != typeof(System.DBNull)))
                {
                    SqlParameter parameter =
                        new SqlParameter(
                            PARAM_NAME_PREFIX + dataColumn.ColumnName,
                            Utility.GetColumnType(dataRow[dataColumn].GetType()));
                    parameter.Value = dataRow[dataColumn];

                    command.Parameters.Add(parameter);
                }
            }

            // Only row columns and the return value are sent. Nothing is added for LastUpdateUser
            // or LastUpdateDate.
            command.Parameters.Add(MakeReturnValueSqlParam());

            return command;
        }

        /// <summary>
        /// Generates and populates standard parameters based on the structure of the data table at the specified index.
        /// This includes the standard return value parameter.
        /// </summary>
        private static SqlCommand BuildStandardParamSet(SqlCommand command, DataRow dataRow, DateTime lastUpdateDate)
        {
            for (int i = 0; i < dataRow.Table.Columns.Count; i++)
            {
                DataColumn dataColumn = dataRow.Table.Columns[i];

                // Null and DBNull columns are left out. The procedure's defaults then apply.
                if (dataRow[dataColumn] != null
                    && (dataRow[dataColumn].GetType() != typeof(System.DBNull)))
                {
                    SqlParameter parameter =
                        new SqlParameter(
                            PARAM_NAME_PREFIX + dataColumn.ColumnName,
                            Utility.GetColumnType(dataRow[dataColumn].GetType()));
                    parameter.Value = dataRow[dataColumn];

                    // A row's own LastUpdateUser and LastUpdateDate values are never sent. They
                    // are replaced after the loop by the logon user name and the work unit's
                    // timestamp.
                    if (dataColumn.ColumnName != LAST_UPDATE_USER_COLUMN_NAME &&
                        dataColumn.ColumnName != LAST_UPDATE_DATE_COLUMN_NAME)
                    {
                        command.Parameters.Add(parameter);
                    }
                }
            }

            // These three are always added, even when the row has no LastUpdateUser or
            // LastUpdateDate column.
            command.Parameters.Add(MakeLastUpdateUserSqlParam());
            command.Parameters.Add(MakeLastUpdateDateSqlParam(lastUpdateDate));
            command.Parameters.Add(MakeReturnValueSqlParam());

            return command;
        }

        /// <summary>
        /// Add parameters based on the data table structure without adding a LastUpdateUser param.
        /// This includes the standard return value parameter.
        /// </summary>
        private static SqlCommand BuildSimpleParamSet(SqlCommand command, DataRow dataRow, DateTime lastUpdateDate)
        {
            for (int i = 0; i < dataRow.Table.Columns.Count; i++)
            {
                DataColumn dataColumn = dataRow.Table.Columns[i];

                // Null and DBNull columns are left out. The procedure's defaults then apply.
                if (dataRow[dataColumn] != null
                    && (dataRow[dataColumn].GetType() != typeof(System.DBNull)))
                {
                    SqlParameter parameter =
                        new SqlParameter(
                            PARAM_NAME_PREFIX + dataColumn.ColumnName,
                            Utility.GetColumnType(dataRow[dataColumn].GetType()));
                    parameter.Value = dataRow[dataColumn];

                    // As in the standard set, the row's LastUpdateUser and LastUpdateDate are
                    // skipped. Only the date is added back after the loop, so the procedure gets
                    // no LastUpdateUser parameter at all.
                    if (dataColumn.ColumnName != LAST_UPDATE_USER_COLUMN_NAME &&
                        dataColumn.ColumnName != LAST_UPDATE_DATE_COLUMN_NAME)
                    {
                        command.Parameters.Add(parameter);
                    }
                }
            }

            command.Parameters.Add(MakeLastUpdateDateSqlParam(lastUpdateDate));
            command.Parameters.Add(MakeReturnValueSqlParam());

            return command;
        }
        
        /// <summary>
        /// Simplest version of BuildSimpleParamSet.  Just adds the return value param.
        /// </summary>
        private static SqlCommand BuildSimpleParamSet(SqlCommand command)
        {
            command.Parameters.Add(MakeReturnValueSqlParam());

            return command;
        }

        /// <summary>
        /// Command timeout in seconds for the current connection type.
        /// </summary>
        private int DBQueryTimeout
        {
            get
            {
                // Only the VBECS connection type reads the configured timeout. Every other type
                // gets a fixed 90 seconds.
                if (this._connectionType == ConnectionType.VBECS)
                {
                    return VbecsConfig.Current.DbQueryTimeoutSeconds;
                }
                else
                    return 90; //to comply with FISMA control SC-10
            }
        }

        /// <summary>
        /// Executes stored procedure and gets the return value.
        /// </summary>
        /// <param name="storedProcName">Name of the stored procedure to run.</param>
        /// <param name="parameterObject">The SqlParameter array or DataTable to be used 
        /// for the stored procedure execution.</param>
        /// <returns>Return value of the stored procedure</returns>
        private object RunGetReturnValue(string storedProcName, object parameterObject)
        {
            // A new connection is opened per call, and the using block closes it on every path.
            using (SqlConnection connection = GetNewConnection())
            {
                // FxCop - Parameter check for null added to resolve "CA1062: nullable parameter"
                if (connection == null)
                {
                    throw new ArgumentNullException("connection");
                }

                try
                {
                    SqlCommand command = connection.CreateCommand();
                    command.CommandText = storedProcName;
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandTimeout = DBQueryTimeout;

                    connection.Open();

                    // Each DataTable row runs separately, with no transaction. Rows already
                    // executed stay saved if a later row fails.
                    if (parameterObject is DataTable)
                    {
                        DataTable dataTable = (DataTable)parameterObject;

                        // Loop through the rows in the list.
                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            // The same command is reused for every row. Clearing drops the
                            // previous row's parameters and return value parameter, so names are
                            // not duplicated and no stale values carry over.
                            command.Parameters.Clear();

                            BuildStandardParamSet(command, dataTable.Rows[i]);

                            // ExecuteNonQuery executes the stored procedure and returns the value.
                            command.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        // The caller's SqlParameter instances are attached to this command's
                        // collection. A SqlParameter can belong to only one collection at a time,
                        // so the same instances cannot be added to another command while they are
                        // still attached here.
                        SqlParameter[] parameters = (SqlParameter[])parameterObject;

                        foreach (SqlParameter param in parameters)
                        {
                            command.Parameters.Add(param);
                        }

                        command.Parameters.Add(MakeReturnValueSqlParam());
                        // ExecuteNonQuery executes the stored procedure and returns the value.
                        command.ExecuteNonQuery();
                    }

                    // In the DataTable branch this is the return value of the last row executed.
                    // With zero rows nothing runs and the collection stays empty. Looking up the
                    // name then throws, and the general catch below turns that into a
                    // DataAccessLayerException.
                    return command.Parameters[RETURN_VALUE_PARAMETER_NAME].Value;
                }
                catch (SqlException xcpSqlData)
                {
                    throw WrapSqlExceptionIntoAppSpecificException(xcpSqlData);
                }
                catch (Exception xcpData)
                {
                    // Non-SQL failures, including a missing return value parameter, are reported
                    // as DataAccessLayerException with the original exception kept as the inner
                    // exception.
                    throw new DataAccessLayerException(
                        StrRes.SysErrMsg.Common.SystemRetrieveError(
                            Utility.ParseStringwithSpaces(
                                System.Reflection.MethodBase.GetCurrentMethod().Name), xcpData.Message, xcpData).ResString, xcpData);
                }
            }
        }

        /// <summary>
        /// Convenience method for passing the current databases ReturnValue column.  This defines the return value of
        /// the stored procedure - not data from a row set.
        /// </summary>
        private static SqlParameter MakeReturnValueSqlParam()
        {
            // The return value parameter is an Int of size 4 with direction ReturnValue. Its name
            // has no "@" prefix, and every lookup uses this same constant.
            return new SqlParameter(RETURN_VALUE_PARAMETER_NAME, SqlDbType.Int, 4, ParameterDirection.ReturnValue, false,
                0, 0, string.Empty, DataRowVersion.Default, null);
        }

        private static SqlParameter MakeLastUpdateDateSqlParam(DateTime lastUpdateDate)
        {
            // DateTime here means the SQL datetime type. Its precision is rounded to about 3
            // milliseconds.
            SqlParameter param = new SqlParameter(LAST_UPDATE_DATE_PARAMETER_NAME, lastUpdateDate);
            param.DbType = DbType.DateTime;
            return param;
        }
        #endregion

        #region private worker classes

        /// <summary>
        /// Defines required worker pattern support.
        /// </summary>
        private interface ITransactionalWorkUnit
        {
            int Execute(SqlConnection openConnection, SqlTransaction openTransaction);
        }

        /// <summary>
        /// Base class for transaction workers.
        /// </summary>
        private abstract class TransactionalWorkUnitBase : ITransactionalWorkUnit
        {
            protected readonly SqlCommand _command;
            protected readonly DateTime _transactionDateTime;

            protected TransactionalWorkUnitBase()
            {
                _command = new SqlCommand();
                _command.CommandType = CommandType.StoredProcedure;
                // The timeout always comes from the VBECS configuration, whatever connection type
                // the owning StoredProcedure was built with. The work unit never sees that
                // connection type.
                _command.CommandTimeout = VbecsConfig.Current.DbQueryTimeoutSeconds;

                // Captured once, in UTC, when the work unit is built. Every row and every
                // procedure run by the same work unit gets this same LastUpdateDate, so all rows
                // saved in one transaction carry an identical timestamp.
                _transactionDateTime = DateTime.UtcNow;
            }

            public int Execute(SqlConnection openConnection, SqlTransaction openTransaction)
            {
                // The command is bound to the caller's open connection and transaction only when
                // it executes, so building a work unit needs no connection.
                _command.Connection = openConnection;
                _command.Transaction = openTransaction;

                return this.ExecuteAction();
            }

            protected DateTime TransactionDateTime { get { return _transactionDateTime; } }

            protected abstract int ExecuteAction();

            protected int RunCommandGetReturnValue()
            {
                try
                {
                    // **** ExecuteNonQuery executes the stored procedure and returns the value. ****

                    _command.ExecuteNonQuery();

                    // The cast expects an int. Every parameter builder used by the work units adds
                    // the return value parameter, so the lookup by name finds it.
                    return ((int)_command.Parameters[RETURN_VALUE_PARAMETER_NAME].Value);
                }
                catch (SqlException sqlDataXcp)
                {
                    throw WrapSqlExceptionIntoAppSpecificException(sqlDataXcp);
                }
                catch (Exception xcpData)
                {
                    // Non-SQL failures, such as a return value that is not an int, become
                    // DataAccessLayerException. ExecuteTransactionalWorkUnit catches this type and
                    // rolls back.
                    throw new DataAccessLayerException(
                        StrRes.SysErrMsg.Common.SystemSaveError(
                            Utility.ParseStringwithSpaces(
                                System.Reflection.MethodBase.GetCurrentMethod().Name), 
                        xcpData.Message, xcpData).ResString, xcpData);
                }
            }
        }

        /// <summary>
        /// Base class for single stored procedure transactional workers.
        /// </summary>
        private abstract class SingleStoredProcWorkUnitBase : TransactionalWorkUnitBase
        {
            protected SingleStoredProcWorkUnitBase(string storedProcName)
            {
                // The procedure name is fixed at construction, and every row of the work unit runs
                // against it.
                _command.CommandText = storedProcName;
            }
        }

        /// <summary>
        /// Base class for single call transactional workers.
        /// </summary>
        private abstract class SingleCallWorkUnitBase : SingleStoredProcWorkUnitBase
        {
            protected SingleCallWorkUnitBase(string storedProcName)
                : base(storedProcName)
            {
            }

            protected override int ExecuteAction()
            {
                return this.RunCommandGetReturnValue();
            }
        }

        /// <summary>
        /// Worker for a single call to a stored procedure with supplied SQL parameters.
        /// </summary>
        /// <remarks>
        /// This worker is provided primarily for simplifying unit testing of the VBECS data access layer.
        /// </remarks>
        private class SingleCallParamBasedWorkUnit : SingleCallWorkUnitBase
        {
            public SingleCallParamBasedWorkUnit(string storedProcName, SqlParameter[] parameters)
                : base(storedProcName)
            {
                for (int i = 0; i < parameters.Length; ++i)
                {
                    // Any caller-supplied LastUpdateDate parameter is dropped, and the transaction
                    // timestamp added below replaces it. The name comparison is exact and
                    // case-sensitive, "@LastUpdateDate".
                    if (!parameters[i].ParameterName.Equals(LAST_UPDATE_DATE_PARAMETER_NAME))
                        _command.Parameters.Add(parameters[i]);
                }

                // Add a last update date value.
                _command.Parameters.Add(MakeLastUpdateDateSqlParam(this.TransactionDateTime));

                // The return value parameter goes last, after the forced LastUpdateDate.
                _command.Parameters.Add(MakeReturnValueSqlParam());
            }
        }

        /// <summary>
        /// Worker for a single call to a stored procedure.
        /// </summary>
        /// <remarks>
        /// This worker is provided primarily for simplifying unit testing of the VBECS data access layer.
        /// </remarks>
        private class SingleCallDataRowBasedWorkUnit : SingleCallWorkUnitBase
        {
            public SingleCallDataRowBasedWorkUnit(string storedProcName, DataRow dataRow)
                : base(storedProcName)
            {
                // Parameters are built once, at construction, so row values changed after the work
                // unit is created are not sent.
                BuildStandardParamSet(_command, dataRow, this.TransactionDateTime);
            }
        }

        /// <summary>
        /// Worker managing data sent to a single stored procedure.
        /// </summary>
        private class DataTableBasedWorkUnit : SingleStoredProcWorkUnitBase
        {
            private readonly DataTable _dataTable;

            public DataTableBasedWorkUnit(string storedProcName, DataTable dataTable)
                : base(storedProcName)
            {
                _dataTable = dataTable;
            }

            protected override int ExecuteAction()
            {
                // Used to hold the return value of a stored procedure execution.
                int returnValue = 0;

                // Loop through the rows in the list.
                for (int i = 0; i < _dataTable.Rows.Count; ++i)
                {
                    _command.Parameters.Clear();

                    // The standard set adds LastUpdateUser from the logon user and LastUpdateDate
                    // from the work unit's timestamp.
                    BuildStandardParamSet(_command, _dataTable.Rows[i], this.TransactionDateTime);

                    returnValue = this.RunCommandGetReturnValue();
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Worker for executing a single stored procedure with simple parameters.
        /// </summary>
        private class SimpleDataTableBasedWorkUnit : SingleStoredProcWorkUnitBase
        {
            private readonly DataTable _dataTable;

            public SimpleDataTableBasedWorkUnit(string storedProcName, DataTable dataTable)
                : base(storedProcName)
            {
                _dataTable = dataTable;
            }

            protected override int ExecuteAction()
            {
                // Used to hold the return value of a stored procedure execution.
                int returnValue = 0;

                // Loop through the rows in the list.
                for (int i = 0; i < _dataTable.Rows.Count; ++i)
                {
                    _command.Parameters.Clear();

                    // The simple set adds LastUpdateDate but no LastUpdateUser, so the procedure
                    // receives no user parameter.
                    BuildSimpleParamSet(_command, _dataTable.Rows[i], this.TransactionDateTime);

                    returnValue = this.RunCommandGetReturnValue();
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Worker for executing a related set of data tables and stored procedures.
        /// </summary>
        private class EnumeratorsBasedWorkUnit : TransactionalWorkUnitBase
        {
            private System.Collections.IEnumerator _storedProcNamesEnumerator;
            private System.Collections.IEnumerator _dataTablesEnumerator;

            public EnumeratorsBasedWorkUnit(
                System.Collections.IEnumerable storedProcNames,
                System.Collections.IEnumerable dataTables)
            {
                _storedProcNamesEnumerator = storedProcNames.GetEnumerator();

                _dataTablesEnumerator = dataTables.GetEnumerator();
            }

            protected override int ExecuteAction()
            {
                // Used to hold the return value of a stored procedure execution.
                int returnValue = 0;

                // Both sequences advance together, and the loop stops at the end of the shorter
                // one. Extra names or tables are ignored. The enumerators are created in the
                // constructor, so a work unit can be executed only once.
                while (_storedProcNamesEnumerator.MoveNext() && _dataTablesEnumerator.MoveNext())
                {
                    string storedProcName = (string)_storedProcNamesEnumerator.Current;
                    DataTable dataTable = (DataTable)_dataTablesEnumerator.Current;

                    // A null table skips its procedure entirely. A table with zero rows also runs
                    // nothing.
                    if (dataTable != null)
                    {
                        // The one command is pointed at each procedure in turn, and its parameters
                        // are rebuilt for every row.
                        _command.CommandText = storedProcName;

                        // Loop through the rows in the datatable.
                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            _command.Parameters.Clear();

                            BuildStandardParamSet(_command, dataTable.Rows[i], this.TransactionDateTime);

                            // Each row overwrites the result, so the method returns the return
                            // value of the last row of the last non-empty table.
                            returnValue = this.RunCommandGetReturnValue();
                        }
                    }
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Simple worker for executing a series of related data tables and stored procedures with simple parameters.
        /// </summary>
        private class SimpleEnumeratorsBasedWorkUnit : TransactionalWorkUnitBase
        {
            private System.Collections.IEnumerator _storedProcNamesEnumerator;
            private System.Collections.IEnumerator _dataTablesEnumerator;

            public SimpleEnumeratorsBasedWorkUnit(
                System.Collections.IEnumerable storedProcNames,
                System.Collections.IEnumerable dataTables)
            {
                _storedProcNamesEnumerator = storedProcNames.GetEnumerator();

                _dataTablesEnumerator = dataTables.GetEnumerator();
            }

            protected override int ExecuteAction()
            {
                // Used to hold the return value of a stored procedure execution.
                int returnValue = 0;

                // Names and tables are paired by position, and the loop stops at the shorter
                // sequence. The enumerators come from the constructor, so this work unit is
                // single-use.
                while (_storedProcNamesEnumerator.MoveNext() && _dataTablesEnumerator.MoveNext())
                {
                    string storedProcName = (string)_storedProcNamesEnumerator.Current;
                    DataTable dataTable = (DataTable)_dataTablesEnumerator.Current;

                    if (dataTable != null)
                    {
                        // The one command is pointed at each procedure in turn, and its parameters
                        // are rebuilt for every row.
                        _command.CommandText = storedProcName;

                        // Handle something that doesn't have any dataTable data, but still needs a rv
                        if (dataTable.Rows.Count == 0)
                        {
                            // This can happen when post does not have a prospective checked antigen, but still needs a post ID
                            _command.Parameters.Clear();
                            BuildSimpleParamSet(_command);
                            returnValue = this.RunCommandGetReturnValue();
                        }
                        else
                        {
                            // Loop through the rows in the datatable.
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                _command.Parameters.Clear();

                                BuildSimpleParamSet(_command, dataTable.Rows[i], this.TransactionDateTime);

                                returnValue = this.RunCommandGetReturnValue();
                            }
                        }

                    }
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Worker for executing a single simple stored procedure.
        /// </summary>
        private class SimpleWorkUnit : TransactionalWorkUnitBase
        {
            private string _storedProcedureName;

            public SimpleWorkUnit(string storedProcedureName)
            {
                _storedProcedureName = storedProcedureName;
            }

            protected override int ExecuteAction()
            {
                _command.CommandText = _storedProcedureName;

                // This is called once per Execute. A second run on the same instance would add a
                // second ReturnValue parameter.
                BuildSimpleParamSet(_command);

                return this.RunCommandGetReturnValue();
            }
        }
        #endregion

    }
}
