/*
 * Declares turning an input string into a processed property string.
 */
namespace Calnetro.Core.Configuration
{
  public interface IPropertyPlaceholder
  {
    string ProcessProperty(string strVal);
  }
}
