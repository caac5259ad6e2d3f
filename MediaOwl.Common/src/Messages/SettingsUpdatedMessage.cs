/*
 * An event-aggregator message published by SettingsManager, carrying the Settings that were just
 * loaded or saved; the settings are set in the constructor and are read-only afterwards.
 */
using MediaOwl.Common.IsolatedStorage;

namespace MediaOwl.Common.Messages
{
    public class SettingsUpdatedMessage
    {
        private Settings newSettings;

        public SettingsUpdatedMessage(Settings updatedSettings)
        {
            this.NewSettings = updatedSettings;
        }

        public Settings NewSettings
        {
            get { return this.newSettings; }
            private set { this.newSettings = value; }
        }
    }
}
