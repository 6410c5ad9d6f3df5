/*
 * Reads named configuration values for an application from a SQL stored procedure and converts
 * them to the requested type. The first request for an application loads all of its name/value
 * rows into SettingsMap, and later requests for that application are answered from that map. The
 * GetValue<T> overloads all lead into GetAppValue, which raises an exception for a missing key, a
 * null stored for a value type, or a failed conversion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using System.Globalization;
using renrelio.vbecs.Common;
using VBECS.Shared.AppServices;
using renrelio.vbecs.Common.Configuration;
using VBECS.Shared.Contracts;

namespace renrelio.vbecs.BOL.Configuration
{
    /// <summary>
    /// Provides Access to Configuration values that are stored in MS SQL Tables
    /// </summary>
    internal class AppSettingsReaderMsSql : IAppSettingsReader
    {
        #region Implementation of IAppSettingsReader

        /// <summary>
        /// Application name used by the single-argument GetValue&lt;T&gt; overload.
        /// </summary>
        public string AppName { get; internal set; }
        public bool IsService { get; internal set; }

        public string DataSourceString { get; internal set; }
        
        //settings already read, per application
        protected IDictionary<string, IDictionary<string, string>> SettingsMap = new Dictionary<string, IDictionary<string ,string>>();

       
        internal AppSettingsReaderMsSql(){}

        public Object GetAppValue(string application, string key, System.Type type)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            // Settings are loaded only on first use and kept for the life of this instance, so
            // later database changes are not seen here.
            if (!SettingsMap.ContainsKey(application))
            {
                SettingsMap.Add(application, read_application_settings(application));
            }
            if (!SettingsMap[application].ContainsKey(key))
            {
                throw new ArgumentException(string.Format("Provided Key is not found in the configuration: {0}, for application: {1}", key, application));
            }
            string value = SettingsMap[application][key];
            // A database NULL is stored as null. Value types, including Nullable<T> since it is
            // itself a value type, cannot receive it and raise an error instead.
            if (value == null)
            {
                if (type.IsValueType)
                {
                    throw new InvalidOperationException(string.Format("Value for [{0}] can't be null", key));
                }
                return null;
            }
            try
            {
                // Invariant culture keeps parsing the same on every machine locale; for example,
                // "2.5" requested as double gives 2.5 everywhere.
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                throw new InvalidOperationException(string.Format("Can't parse [{0}] string for Key=[{1}] to Type=[{2}]", value, key, type));
            }
        }

        public T GetValue<T>(string key)
        {
            return GetValue<T>(AppName, key);
        }

        public T GetValue<T>(string appName, string key, Action<byte[]> setRowVersion = null)
        {
            // An endpoint setting is stored as an integer and wrapped in VbecsEndPoint. The cast
            // through object lets that concrete instance be returned as T.
            if (typeof(T) == typeof(IVbecsEndPoint))
            {
                var temp = (int)GetAppValue(appName, key,typeof(int));
                return (T) (object)new VbecsEndPoint(temp);
            }

            var result = (T)GetAppValue(appName, key, typeof(T));
            return result;
        }

        #endregion

        #region Helper Methods

        private IDictionary<string, string> read_application_settings(string appName)
        {
            var settings = new Dictionary<string, string>();
            var parms = new[]
                        {
                            new SqlParameter("@applicationname", SqlDbType.VarChar) {Value = appName}
                        };

            DataTable settingsTable = StoredProcedure.GetData("dbo.spGetAllVbecsGlobalConfigValue", parms).Tables[0];

            foreach (DataRow iTableRow in settingsTable.Rows)
            {
                string currKey = iTableRow["ParameterName"] as string;
                object currVal = iTableRow["ParameterValue"];
                // Dictionary.Add throws if a row has a null ParameterName or repeats a name
                // already read. DBNull becomes null so GetAppValue can detect it.
                settings.Add(currKey,currVal == null || currVal == DBNull.Value ? null : currVal.ToString());
            }
            return settings;
        }

        #endregion
    }
}
