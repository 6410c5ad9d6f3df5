/*
 * Reads typed configuration values by passing an application name and key to a
 * GlobalSettingsReaderService that each instance creates for itself.
 */
using System;
using renrelio.vbecs.Common.Configuration;

namespace renrelio.vbecs.AdminApp.Services 
{
    internal class AppSettingsReader : IAppSettingsReader
    {
        private readonly GlobalSettingsReaderService _settingsReaderService;

        public string AppName { get; internal set; }
        public bool IsService { get; internal set; }
        public string DataSourceString { get; internal set; }

        internal AppSettingsReader()
        {
            _settingsReaderService = new GlobalSettingsReaderService();
        }

        public T GetValue<T>(string key)
        {
            // Uses AppName as the application, so set it first; a null name makes the service's
            // dictionary lookup throw.
            return GetValue<T>(AppName, key);
        }
        public T GetValue<T>(string appName, string key, Action<byte[]> setRowVersion = null)
        {
            return _settingsReaderService.GetValue<T>(appName, key);
        }
    }
}
