/*
 * Declares importing data from a named file using a password.
 */
namespace Calnetro.Core.Core.DbSupport
{
  public interface IDataImporter
  {
    void Import(string fileName, string password);
  }
}
