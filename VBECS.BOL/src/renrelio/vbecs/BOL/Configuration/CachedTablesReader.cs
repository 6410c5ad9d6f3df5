/*
 * Caches the results of stored procedure calls so each one is read from the database once per
 * cache instance. CachedTablesReader keeps one TableReader per table name under a shared lock.
 * Each TableReader loads its own table or row under its own lock and returns the same object on
 * later calls. A failed load is logged to two loggers and rethrown, and nothing is cached, so the
 * next call tries again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Log;
using VBECS.Shared.AppServices;

namespace renrelio.vbecs.BOL.Configuration
{
    public class CachedTablesReader : ITablesReader
    {
        /// <summary>
        /// Keyed by table name only; a reader keeps the procedure name and product code given when
        /// it was first created.
        /// </summary>
        private readonly Dictionary<string, TableReader> _tableReaders = new Dictionary<string, TableReader>();
        private readonly object _lockerObject = new object();

        public DataTable GetTable(string tableName, string procName)
        {
            // Lookup and add both happen under the lock, which also stops two threads adding the same key.
            TableReader reader;
            lock (_lockerObject)
            {
                if (!_tableReaders.TryGetValue(tableName, out reader))
                {
                    reader = new TableReader(tableName, procName);
                    _tableReaders.Add(tableName, reader);
                }
            }
            // Loading happens outside the outer lock, so a slow procedure for one table does not
            // hold up lookups for other tables.
            return reader.GetTable();
        }

        public DataRow GetRow(string tableName, string procName, string productCode)
        {
            TableReader reader;
            lock (_lockerObject)
            {
                if (!_tableReaders.TryGetValue(tableName, out reader))
                {
                    // The product code is stored on the reader, but the row query uses the
                    // parameters built below on each call.
                    reader = new TableReader(tableName, procName, productCode);
                    _tableReaders.Add(tableName, reader);
                }
            }
            var parms = new[]
                            {
                                new SqlParameter("@productcode", SqlDbType.VarChar) {Value = productCode}
                            };
            // Once the reader holds a row, it returns that row and these parameters are not sent
            // again.
            return reader.GetRow(parms);
        }

        private class TableReader
        {
            private readonly ILogger _logger = LogManager.Instance().LoggerLocator.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            /// <summary>
            /// Load errors go to both the class logger and the shared SystemEvents logger.
            /// </summary>
            private readonly ILogger _eventsLogger = LogManager.Instance().LoggerLocator.GetLogger("SystemEvents");
            private DataTable _dt;
            private DataRow _dr;
            /// <summary>
            /// This one lock guards both _dt and _dr, so a table load and a row load on the same
            /// reader wait for each other.
            /// </summary>
            private readonly object _lockerObject = new object();

            public TableReader(string tableName, string procName)
            {
                TableName = tableName;
                ProcName = procName;
            }

            public TableReader(string tableName, string procName, string productCode)
            {
                TableName = tableName;
                ProcName = procName;
                ProductCode = productCode;
            }
            private string TableName { get; set; }
            private string ProcName { get;}

            private string ProductCode { get; set; }

            public DataTable GetTable()
            {
                // The check before the lock lets callers skip locking once the table is loaded.
                // The second check inside the lock ensures only one thread runs the procedure.
                if (_dt == null)
                {
                    lock (_lockerObject)
                    {
                        if (_dt == null)
                        {
                            try
                            {
                                var ds = StoredProcedure.GetData(ProcName);
                                // Renames the first result table to the cache key so consumers see
                                // the requested name.
                                ds.Tables[0].TableName = TableName;
                                _dt = ds.Tables[0];
                                return _dt;
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(ex);
                                _eventsLogger.Error(ex);
                                // Rethrown after logging; _dt stays null, so the next call runs
                                // the procedure again.
                                throw;
                            }
                        }
                    }
                }
                return _dt;
            }

            public DataRow GetRow(params SqlParameter[] parameters)
            {
                if (_dr == null)
                {
                    lock (_lockerObject)
                    {
                        if (_dr == null)
                        {
                            try
                            {
                                // If GetSingleDataRow returns null, _dr stays null and the next
                                // call runs the procedure again.
                                _dr = StoredProcedure.GetSingleDataRow(ProcName, parameters);
                                return _dr;
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(ex);
                                _eventsLogger.Error(ex);
                                throw;
                            }
                        }
                    }

                }
                return _dr;
            }
        }
    }
}
