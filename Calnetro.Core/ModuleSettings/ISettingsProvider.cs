/*
 * Declares reading and saving a settings object of reference type T.
 */
namespace Calnetro.Core.ModuleSettings
{
  public interface ISettingsProvider<T> where T : class
  {
    T Settings { get; }

    void SaveSettings (T settings);
  }
}
