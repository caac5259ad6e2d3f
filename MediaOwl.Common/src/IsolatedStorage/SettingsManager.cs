/*
 * A MEF-exported service that holds the application's current Settings and loads or saves them as
 * a file in isolated storage through IResult coroutine steps. Both methods only build and return
 * the result; nothing is read or written until a caller executes it. On completion each one
 * publishes a SettingsUpdatedMessage through the event aggregator. Loading replaces
 * CurrentSettings only when a value was deserialized.
 */
using System;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using MediaOwl.Common.Messages;

namespace MediaOwl.Common.IsolatedStorage
{
    [Export(typeof (ISettingsManager))]
    public class SettingsManager : ISettingsManager
    {
        private const string SettingsFileName = "settings.xml";

        private readonly IEventAggregator eventAggregator;

        private Settings currentSettings;

        [ImportingConstructor]
        public SettingsManager(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            // Starting with a default instance keeps CurrentSettings non-null before GetSettings
            // completes and if loading yields nothing.
            this.CurrentSettings = new Settings();
        }

        public Settings CurrentSettings
        {
            get { return this.currentSettings; }
            private set { this.currentSettings = value; }
        }

        /// <summary>
        /// Gets the settings from isolated storage
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="onFail"></param>
        /// <returns></returns>
        public IResult GetSettings(Action<Settings> onSuccess, Action<Exception> onFail = null)
        {
            var result = new DeserializeFromIsolatedStorage<Settings>(SettingsManager.SettingsFileName, onSuccess, onFail);
            result.Completed += (s, e) =>
            {
                   // When nothing was deserialized, the previous settings are kept and no message
                   // is published.
                   if (result.DeserializedValue != null)
                   {
                   	this.CurrentSettings = result.DeserializedValue;
					this.eventAggregator.Publish(new SettingsUpdatedMessage(this.CurrentSettings));
                   }
            };
            return result;
        }

        /// <summary>
        /// Saves the settings into isolated storage
        /// </summary>
        /// <returns></returns>
        public IResult SaveSettings()
        {
            // SaveSettings takes no argument and the setter is private, so callers change
            // CurrentSettings in place before requesting a save.
            var result = new SerializeToIsolatedStorage(this.CurrentSettings, SettingsManager.SettingsFileName);
            result.Completed +=(s, e) => this.eventAggregator.Publish(new SettingsUpdatedMessage(this.CurrentSettings));
            return result;
        }
    }
}
