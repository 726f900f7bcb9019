/*
 * A plain Dictionary from key to settings object, whose entries last only as long as this
 * instance.
 */
using System.Collections.Generic;

namespace Calnetro.Core.ModuleSettings
{
    /// <summary>
    /// Settings objects kept in memory by key until Remove or Clear.
    /// </summary>
    public class SettingsCache : ISettingsCache
    {
        private readonly Dictionary<string, object> _cache = new Dictionary<string, object>();

        public T Get<T>(string name) where T : class
        {
            object value;
            _cache.TryGetValue(name, out value);
            // A missing key and a value of another type both give null.
            return value as T;
        }

        public void Add(object value, string key)
        {
            // The indexer replaces an existing entry with the same key instead of throwing.
            _cache[key] = value;
        }

        public void Remove(string key)
        {
            _cache.Remove(key);
        }

        public void Clear()
        {
            _cache.Clear();
        }
    }
}
