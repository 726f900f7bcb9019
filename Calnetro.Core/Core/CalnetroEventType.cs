/*
 * Event types Diagnostic 0, Error 1 and Info 2; Diagnostic is the declared default.
 */
using System.ComponentModel;

namespace Calnetro.Core.Core
{
  [DefaultValue(Diagnostic)]
  public enum CalnetroEventType
  {
    Diagnostic = 0,
    Error = 1,
    Info = 2
  }
}
