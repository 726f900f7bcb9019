/*
 * Process-wide key/value store reached through the static Current instance; the private
 * constructor keeps it the only instance. Every operation takes the same lock, so dictionary
 * access from different threads is serialized.
 */
using System.Collections.Generic;
using Calnetro.Core.Core;

namespace Calnetro.Core.Session
{
    public class BaseAppSession : IAppSession
    {
        static IAppSession _session = new BaseAppSession();

        public static IAppSession Current
        {
            get
            {
                return _session;
            }
        }

        private Dictionary<string, object> _storage = new Dictionary<string, object>();

        private object _lock = new object();

        public T Get<T>(string key)
        {
            lock (_lock)
            {
                object value = null;
                if (_storage.TryGetValue(key, out value))
                {
                    // The cast throws InvalidCastException when the stored value is not a T; a
                    // missing key gives default(T), e.g. 0 for int.
                    return (T)value;
                }
                return default(T);
            }
        }

        public void Add(string key, object value)
        {
            lock (_lock)
            {
                // Adding null removes the key, so Get afterwards returns default(T) just as for a
                // key never added.
                if (value == null)
                {
                    _storage.Remove(key);
                    return;
                }

                _storage[key] = value;
            }
        }

        public void Remove(string key)
        {
            lock (_lock)
            {
                _storage.Remove(key);
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                _storage.Clear();
            }
        }

        private BaseAppSession()
        {
        }
    }
}
