using System.Collections.Generic;

namespace Calnetro.Core.Localization
{
  /// <summary>
  /// All maps language codes to language names; Languages lists them as Language items.
  /// </summary>
  public interface ILanguageProvider
  {
    Dictionary<string,string> All { get; set; }

    List<Language> Languages { get; }
  }
}
