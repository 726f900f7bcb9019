/*
 * Declares looking up a property value from a string.
 */
namespace Calnetro.Core.Configuration
{
  public interface IPropertyReader
  {
    string GetProperty(string strVal);
  }
}
