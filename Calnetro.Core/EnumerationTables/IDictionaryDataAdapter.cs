using System.Collections.Generic;

namespace Calnetro.Core.EnumerationTables
{
    /// <summary>
    /// The dictionary a dictionary table forwards to.
    /// </summary>
    public interface IDictionaryDataAdapter<K, T> : IDictionary<K, T> where T : class
    {
    }
}
