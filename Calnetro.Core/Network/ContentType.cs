/*
 * Content types json and text; JSON aliases json, which is the default.
 */
using System.ComponentModel;

namespace Calnetro.Core.Network
{
  [DefaultValue(json)]
  public enum ContentType
  {
    json,
    text,
    JSON = json
  }
}
