/*
 * Base for a collection that forwards each ICollection member to the adapter in _data, while
 * subclasses supply Initialize, Lookup and FindByKey behind the two indexers, one by member and
 * one by string key. Assigning Data stores the adapter and then calls Initialize, so a subclass
 * can build its lookups from it; writing _data directly skips that step. The forwarding members
 * read _data rather than Data, so overriding the Data getter doesn't change what they use, and
 * each throws until an adapter is set.
 */
using System.Collections;
using System.Collections.Generic;
using Calnetro.Dbc;

namespace Calnetro.Core.EnumerationTables
{
    public abstract class AbstractCollectionTable<T> : ICollection<T>
    {
        protected ICollectionGroupAdapter<T> _data;

        public virtual ICollectionGroupAdapter<T> Data
        {
            get { return _data; }
            set
            {
                _data = value;
                Initialize();
            }
        }

        public abstract void Initialize();

        public virtual T this[T enumeration]
        {
            get { return Lookup(enumeration); }
        }

        public abstract T Lookup(T enumerationMember);

        public virtual T this[string pKey]
        {
            get { return FindByKey(pKey); }
        }

        public abstract T FindByKey(string key);

        public virtual IEnumerator<T> GetEnumerator()
        {
            return _data.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _data.GetEnumerator();
        }

        public void Add(T item)
        {
            _data.Add(item);
        }

        public void Clear()
        {
            _data.Clear();
        }

        public bool Contains(T item)
        {
            return _data.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _data.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _data.Count; }
        }

        public bool IsReadOnly
        {
            get { return _data.IsReadOnly; }
        }

        public bool Remove(T item)
        {
            return _data.Remove(item);
        }
    }

}
