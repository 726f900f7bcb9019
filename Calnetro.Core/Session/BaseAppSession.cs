using System.Collections.Generic;
using Calnetro.Core.Core;

namespace Calnetro.Core.Session
{
    /// <summary>
    /// Process-wide key-value store reached through Current. The private constructor keeps it to
    /// one instance, and every access locks the same object.
    /// </summary>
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

        private object _obj = new object();

        public T Get<T>(string key)
        {
            lock (_obj)
            {
                var result = default(T);
                object temp = null;
                if (_storage.TryGetValue(key, out temp))
                {
                    // The cast is checked only at runtime; a stored value of another type throws
                    // InvalidCastException.
                    return (T)temp;
                }
                // A missing key gives default(T), which cannot be told apart from a stored 0 or
                // false.
                return result;
            }
        }

        public void Add(string key, object o)
        {
            lock (_obj)
            {
                // Adding null removes the key, so the store never holds null values.
                if (o == null)
                {
                    _storage.Remove(key);
                    return;
                }

                _storage[key] = o;
            }
        }

        public void Remove(string key)
        {
            lock (_obj)
            {
                _storage.Remove(key);
            }
        }

        public void Clear()
        {
            lock (_obj)
            {
                _storage.Clear();
            }
        }

        private BaseAppSession()
        {
        }
    }
}
