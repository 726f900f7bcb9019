/*
 * Base for settings providers that load raw settings, parse them into T and cache the result.
 * Settings looks in Cache under CacheName, or under SettingsKey when CacheName is null. On a miss
 * it calls LoadSettings and then ParseSettings and stores the result, so Cache must be set before
 * the first read.
 */
using System;

namespace Calnetro.Core.ModuleSettings
{
    public abstract class AbstractSettingsProvider<T> : ISettingsProvider<T>
        where T : class
    {
        public abstract T ParseSettings(object loadedSettings);

        public abstract object LoadSettings();

        public string SettingsKey {
            get;
            set;
        }
        
        public ISettingsCache Cache {
            get;
            set;
        }

        public string CacheName { 
            get; 
            set;
        }
    
        public virtual T Settings {
            get {
                T result = Cache.Get<T>(GetCacheName());
                if (result == null)
                {
                    result = ParseSettings(LoadSettings());
                    Cache.Add(result, GetCacheName());
                }

                return result;
            }
        }

        public virtual void SaveSettings(T settings)
        {
            throw new NotImplementedException();
        }

        private string GetCacheName()
        {
            // Only null falls back to SettingsKey; an empty CacheName is used as the cache name as
            // it is.
            if (CacheName == null)
            {
                return SettingsKey;
            }
            return CacheName; 
        }
    }
}
