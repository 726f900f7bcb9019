/*
 * Read-only counterpart of the collection table: it only enumerates the adapter in _data and
 * offers the same two indexers over the abstract Lookup and FindByKey. Setting Data stores the
 * adapter and then calls Initialize so a subclass can prepare its lookups from it; enumeration
 * throws until then.
 */
using System.Collections;
using System.Collections.Generic;
using Calnetro.Dbc;

namespace Calnetro.Core.EnumerationTables
{
    public abstract class AbstractEnumerationTable <T> : IEnumerable<T>
    {
        protected IEnumerationDataAdapter<T> _data;

        public virtual IEnumerationDataAdapter<T> Data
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

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _data.GetEnumerator();
        }
    }

}
