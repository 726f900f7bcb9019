/*
 * Caches objects in a dictionary under keys made of the Key prefix plus either the given name or,
 * when the name is null or empty, the type's simple name. A value of type Foo added without a name
 * is therefore stored under "__enum__Foo".
 */
using System;
using System.Collections.Generic;
using Calnetro.Dbc;

namespace Calnetro.Core.EnumerationTables
{
    public class BaseEnumerationTableCache : IEnumerationTableCache
    {
        private Dictionary<string, object> m_cache = new Dictionary<string, object>();

        public static string Key = "__enum__";

        public T Get<T>(string name) where T : class
        {
            var key = GetKey(typeof(T), name);
            object value = null;
            m_cache.TryGetValue(key, out value);
            return value as T;
        }

        public void Add(object value, string name)
        {
            AssertUtils.ArgumentNotNull(value, "value");
            // Add keys by the value's runtime type but Get and Invalidate key by T, so a subclass
            // stored without a name isn't found under its base type; a repeated key throws.
            m_cache.Add(GetKey(value.GetType(), name), value);
        }

        private string GetKey(Type t, string name)
        {
            string result;
            if (!string.IsNullOrEmpty(name))
            {
                result = Key + name;
            }
            else
            {
                result = Key + t.Name;
            }
            return result;
        }

        public void Invalidate<T>(string name) where T : class
        {
            var key = GetKey(typeof(T), name);
            m_cache.Remove(key);
        }

        public void Clear()
        {
            m_cache.Clear();
        }

    }
}
