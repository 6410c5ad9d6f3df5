/*
 * Returns typed configuration values for an application, read as strings from a global
 * configuration service and converted to the requested type. The first GetValue call resolves the
 * service adapter; each application's settings are then fetched once into SettingsMap and served
 * from there. Unknown keys, null values for value types and failed conversions end in exceptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CommonServiceLocator;
using VBECS.Common2.Dto.GlobalConfiguration;
using VBECS.Common2.ServiceContract;

namespace renrelio.vbecs.AdminApp.Services
{
    public class GlobalSettingsReaderService
    {
        private IServiceAdapter<IGlobalConfigurationService> _innerGlobalConfigurationService;
        protected IDictionary<string, IDictionary<string, string>> SettingsMap = new Dictionary<string, IDictionary<string, string>>();

        public T GetValue<T>(string appName, string key, Action<byte[]> setRowVersion = null)
        {
            // The adapter is resolved on first use, so the service locator only has to be set up
            // before the first lookup, not at construction.
            if (_innerGlobalConfigurationService == null)
                _innerGlobalConfigurationService = ServiceLocator.Current.GetInstance<IServiceAdapter<IGlobalConfigurationService>>();
            return (T)get_app_value(appName, key, typeof (T));
        }

        private object get_app_value(string application, string key, Type type)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            // A whole application is fetched at once; settings changed in the service afterwards
            // are not seen by this instance.
            if (!SettingsMap.ContainsKey(application))
                SettingsMap.Add(new KeyValuePair<string, IDictionary<string, string>>(application, read_application_settings(application)));   
            if (!SettingsMap[application].ContainsKey(key))
                throw new ArgumentException(string.Format("Provided Key is not found in the configuration: {0}, for application: {1}", key, application));
            var value = SettingsMap[application][key];
            if (value == null)
            {
                // Null is allowed only for reference types: a null value gives null for string but
                // throws for int.
                if (type.IsValueType)
                    throw new InvalidOperationException(string.Format("Value for [{0}] can't be null", key));
                return null;
            }
            try
            {
                // Invariant culture makes parsing independent of the machine, e.g. "1.5" to double
                // gives 1.5 even where a comma is the decimal separator.
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                throw new InvalidOperationException(string.Format("Can't parse [{0}] string for Key=[{1}] to Type=[{2}]", value, key, type));
            }
        }

        private IDictionary<string, string> read_application_settings(string appName)
        {
            var result = new Dictionary<string, string>();
            var setting =
                _innerGlobalConfigurationService.Execute<GlobalConfigurationDtos>(
                    s => s.GetByApplicationName(appName)).Result.GlobalConfigurations;
            foreach (var globalSetting in setting)
            {
                // Add throws on a duplicate key, so one application's settings must have unique
                // keys.
                result.Add(globalSetting.Key, globalSetting.Value);
            }
            return result;
        }
    }
}
