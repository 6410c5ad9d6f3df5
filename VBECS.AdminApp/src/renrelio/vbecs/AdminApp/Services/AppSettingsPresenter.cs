/*
 * Exposes appSettings-driven flags to the rest of the client.
 */
using System;
using System.Configuration;
using VBECS.Contract.Interfaces;

namespace renrelio.vbecs.AdminApp.Services
{
    public class AppSettingsPresenter : IAppSettingsPresenter
    {
        public bool IsBlockingCommands { get; } = true;

        public AppSettingsPresenter()
        {
            var bypassPivLogon = ConfigurationManager.AppSettings.Get("BypassPivLogon");
            // Only a value of "true" enables the bypass, trimmed and ignoring case; a missing or
            // other value leaves it false.
            if (string.Equals("true", bypassPivLogon?.Trim(), StringComparison.InvariantCultureIgnoreCase))
            {
                BypassPivLogon = true;
            }
        }

        public bool BypassPivLogon { get; }
    }
}
