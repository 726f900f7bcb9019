using System.Collections.Generic;

namespace Calnetro.Core.EnumerationTables
{
    /// <summary>
    /// A group adapter that is also the collection a table forwards to.
    /// </summary>
    public interface ICollectionGroupAdapter<T> : IEnumerationDataGroupAdapter<T>, ICollection<T>
    {
    }
}
