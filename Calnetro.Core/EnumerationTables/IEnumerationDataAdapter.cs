/*
 * Declares enumerable adapters that can be invalidated, and a group variant that adds a settable
 * GroupKey.
 */
using System.Collections.Generic;

namespace Calnetro.Core.EnumerationTables
{
    public interface IEnumerationDataGroupAdapter<T>: IEnumerationDataAdapter<T>
    {
        string GroupKey { get; set; }
    }

    public interface IEnumerationDataAdapter<T>: IEnumerable<T>
    {
        void Invalidate();
    }
}
