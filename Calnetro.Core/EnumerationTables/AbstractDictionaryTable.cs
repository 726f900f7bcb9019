/*
 * Base for a dictionary table that implements IDictionary by passing each call to an adapter,
 * always through the protected virtual Data property rather than the field. The class never
 * assigns the adapter itself, so a subclass must set Data or override it; until then every member
 * throws on null. Unlike the collection and enumeration tables, setting Data runs no
 * initialization.
 */
using System.Collections;
using System.Collections.Generic;

namespace Calnetro.Core.EnumerationTables
{
    public abstract class AbstractDictionaryTable<K, T> : IDictionary<K, T>
        where T : class
    {
        protected IDictionaryDataAdapter<K, T> _data;

        /// <summary>
        /// Every member reads this getter, so an override that builds or replaces the adapter
        /// applies to all calls at once.
        /// </summary>
        protected virtual IDictionaryDataAdapter<K, T> Data
        {
            get { return _data; }
            set
            {
                _data = value;
            }
        }

        public void Add(K key, T value)
        {
            Data.Add(key, value);
        }

        public bool ContainsKey(K key)
        {
            return Data.ContainsKey(key);
        }

        public ICollection<K> Keys
        {
            get { return Data.Keys; }
        }

        public bool Remove(K key)
        {
            return Data.Remove(key);
        }

        public bool TryGetValue(K key, out T value)
        {
            return Data.TryGetValue(key, out value);
        }

        public ICollection<T> Values
        {
            get { return Data.Values; }
        }

        /// <summary>
        /// Virtual so a subclass can change lookup; as written, a missing key gets whatever the
        /// adapter's indexer does.
        /// </summary>
        public virtual T this[K key]
        {
            get
            {
                return Data[key];
            }
            set
            {
                Data[key] = value;
            }
        }

        public void Add(KeyValuePair<K, T> item)
        {
            Data.Add(item);
        }

        public void Clear()
        {
            Data.Clear();
        }

        public bool Contains(KeyValuePair<K, T> item)
        {
            return Data.Contains(item);
        }

        public void CopyTo(KeyValuePair<K, T>[] array, int arrayIndex)
        {
            Data.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return Data.Count; }
        }

        public bool IsReadOnly
        {
            get { return Data.IsReadOnly; }
        }

        public bool Remove(KeyValuePair<K, T> item)
        {
            return Data.Remove(item);
        }

        IEnumerator<KeyValuePair<K, T>> IEnumerable<KeyValuePair<K, T>>.GetEnumerator()
        {
            return Data.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Data.GetEnumerator();
        }

    }
}
