/*
 * Declares tracking of messages, exceptions and named parameter sets, where every message and
 * parameter form defaults to Diagnostic, plus identifying a uid with parameters.
 */
using System.Collections.Generic;

namespace Calnetro.Core.Core
{
  public interface ICalnetroEventHandler
  {
    void Track(string message, CalnetroEventType type = CalnetroEventType.Diagnostic);

    void Track(System.Exception ex);

    void Track(System.Exception ex, object obj);

    void Track(string name, string message, CalnetroEventType type = CalnetroEventType.Diagnostic);

    void Track(string name, Dictionary<string, string> param, CalnetroEventType type = CalnetroEventType.Diagnostic);

    void Identify(string uid, Dictionary<string, string> param);
  }
}
