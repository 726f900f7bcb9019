/*
 * Declares a keyed settings cache with typed get, add, remove and clear.
 */
namespace Calnetro.Core.ModuleSettings
{
  public interface ISettingsCache
  {
    T Get<T>(string name) where T : class;

    void Add (object value, string key);

    void Remove (string key);

    void Clear ();
  }
}
