namespace Calnetro.Core.Session
{
  /// <summary>
  /// Key/value store for the session; Get is typed by the caller.
  /// </summary>
  public interface IAppSession
  {
    T Get<T>(string key);

    void Add(string key, object value);

    /// <summary>
    /// Removes specifiec key from session. 
    /// </summary>
    /// <param name="key"> Key name</param>
    void Remove (string key );

    /// <summary>
    /// Clears the session. 
    /// </summary>
    void Clear ();
  }
}
