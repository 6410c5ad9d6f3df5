/*
 * Reads one application's settings from an XML file and converts them on request. On the first
 * GetValue call the file named by DataSourceString, resolved against this assembly's directory, is
 * loaded. Every add element under an application element whose name attribute equals AppName
 * becomes a key/value pair in SettingsMap, and later calls reuse that map. AppName and
 * DataSourceString must therefore be set before the first read, since changing them afterwards has
 * no effect. String values may wrap the word None in parentheses to mean null.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace renrelio.vbecs.Common.Configuration
{
    public class AppSettingsReaderXml : IAppSettingsReader
    {
        #region Fields

        private static readonly Type StringType = typeof(string);

        /// <summary>
        /// Null until the first GetValue call fills it; being protected, a subclass can fill it
        /// beforehand and the file is then never loaded.
        /// </summary>
        protected IDictionary<string, string> SettingsMap;
        private const string NULL_STRING = "None";

        #endregion

        #region Custom Properties

        public string AppName { get; internal set; }
        public bool IsService { get; internal set; }
        public string DataSourceString { get; internal set; }

        #endregion

        #region Methods

        internal AppSettingsReaderXml()
        { }

        /// <summary>
        /// Unknown keys raise ArgumentException. For non-string types the text goes through
        /// Convert.ChangeType with invariant culture, and any conversion failure becomes an
        /// InvalidOperationException without the inner exception.
        /// </summary>
        public object GetValue(string key, Type type)
        {
            if (SettingsMap == null)
            {
                SettingsMap = read_application_settings(AppName);
            }

            if (key == null)
                throw new ArgumentNullException("key");

            if (!SettingsMap.ContainsKey(key))
            {
                throw new ArgumentException(String.Format("Provided Key is not found in the configuration: {0}, for application: {1}", key, AppName));
            }

            var realvalue = SettingsMap[key];

            if (realvalue == null)
                throw new InvalidOperationException("AppSettingsReader: no key");

            if (type == StringType)
            {
                var nones = get_none_nesting(realvalue);
                // Example: "(None)" gives 1 and returns null, "((None))" gives 2 and loses one
                // layer to return "(None)", and plain "None" or "(x)" gives 0 and comes back
                // unchanged.
                switch (nones)
                {
                    case 0:
                        return realvalue;
                    case 1:
                        return null;
                    default:
                        return realvalue.Substring(1, realvalue.Length - 2);
                }
            }
            try
            {
                return Convert.ChangeType(realvalue, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                throw new InvalidOperationException(String.Format("Can't parse [{0}] string for Key=[{1}] to Type=[{2}]", realvalue, key, type));
            }
        }

        public T GetValue<T>(string key)
        {
            return (T)GetValue(key, typeof(T));
        }

        /// <summary>
        /// Counts matching outer parenthesis pairs, then keeps the count only if what remains
        /// between them is exactly None; otherwise it reports 0.
        /// </summary>
        private int get_none_nesting(string val)
        {
            var nones = 0;
            var len = val.Length;
            if (len > 1)
            {
                while (val[nones] == '(' && val[len - nones - 1] == ')') nones++;
                if (nones > 0 && (len - 2 * nones != NULL_STRING.Length || String.Compare(NULL_STRING, 0, val, nones, len - 2 * nones, StringComparison.Ordinal) != 0)) nones = 0;
            }
            return nones;
        }

        private IDictionary<string, string> read_application_settings(string appName)
        {
            var root = XDocument.Load(Path.Combine(Path.GetDirectoryName(typeof(AppSettingsReaderXml).Assembly.Location) ?? ".", DataSourceString));

            // This projection makes it easier to detect errors in the input file.
            var values = (
                from name in
                    root.Descendants("application")
                        .Attributes("name")
                        .Where(e => e.Value == appName)
                        .Select(e => e.Parent)
                    .Descendants("add")
                select new { key = name.Attribute("key"), value = name.Attribute("value") }).ToList();

            if (values.Any(x => x.key == null || x.value == null))
            {
                throw new ConfigurationErrorsException(String.Format("Some keys or values in the configuration file [{0}] are NULL for application [{1}]", DataSourceString, appName));
            }

            // Duplicate keys within the matched application make ToDictionary throw; if no
            // application matches, the map is empty and every lookup then fails.
            return values.Select(x => new { name = x.key.Value, value = x.value.Value }).ToDictionary(kvp => kvp.name, kvp => kvp.value);
        }

        /// <summary>
        /// Always throws NotSupportedException; only keys of the reader's own AppName can be read.
        /// </summary>
        public T GetValue<T>(string appName, string key)
        {
            throw new NotSupportedException("Reading settings of another application is not supported.");
        }

        #endregion
    }
}
