using System.Collections.Generic;

namespace Calnetro.Core.Localization
{
  /// <summary>
  /// All maps keys to translated text; ET lists the languages.
  /// </summary>
  public interface ILanguageProvider
  {
    Dictionary<string,string> All { get; set; }

    List<Language> ET { get; }
  }
}
