/*
 * Wraps a list of settings for lookup by key. The first match wins, and a missing key yields a
 * new, unsaved SiteSetting carrying that key instead of null.
 */
using System.Collections.Generic;
using System.Linq;
using LorsaFen.App.Models;

namespace LorsaFen.App.Helpers
{
    public class SettingsCollection
    {
        private IList<SiteSetting> settings; 

        public SettingsCollection(IList<SiteSetting> settings)
        {
            this.settings = settings;
        }

        public SiteSetting this[string key]
        {
            get
            {
                var setting = settings.FirstOrDefault(s => s.SettingKey == key) ?? new SiteSetting() { SettingKey = key };
                return setting;
            }
        }
    }
}
