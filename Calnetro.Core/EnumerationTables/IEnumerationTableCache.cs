/*
 * Declares a name-keyed cache with typed get, add, per-name invalidation and clear.
 */
namespace Calnetro.Core.EnumerationTables
{
  public interface IEnumerationTableCache
  {
    T Get<T>(string name) where T : class;

    void Add (object value, string key);

    void Invalidate<T>(string name) where T :class;

    void Clear ();
  }
}
