/*
 * Network scope options valued 0 to 5, with Unspecified, value 2, as the declared default.
 */
using System.ComponentModel;

namespace Calnetro.Core.Network
{
  [DefaultValue(Unspecified)]
  public enum NetworkScopeOption
  {
    ForceOnline = 0,
    ForceOnlineSilent = 1,
    Unspecified = 2,
    ForceOffline = 3,
    RequiresNew = 4,
    StoreError = 5
  }
}
