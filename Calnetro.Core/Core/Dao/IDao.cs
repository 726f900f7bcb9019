/*
 * Declares deletes, find, save and listing, with flagfilter defaulting to true, for
 * new()-constructible classes.
 */
using System.Collections.Generic;

namespace Calnetro.Core.Core.Dao
{
  public interface IDao<T> where T : class, new()
  {
    void Delete(object id);
    void Delete();
    void Delete(T entity);
    T Find(object id);
    IList<T> List(bool flagfilter = true);
    T Save(T entity);
  }
}
