/*
 * Gets its All map of code to name from the configurator, which sets properties from XML during
 * construction, and builds Languages from it on first access.
 */
using System.Collections.Generic;
using Calnetro.Dbc;
using Calnetro.Core.Configuration;

namespace Calnetro.Core.Localization
{
	public class LanguageProvider : ILanguageProvider
	{
		List<Language> _languages;
		public Dictionary<string, string> All
		{
			get;
			set;
		}

		public List<Language> Languages
		{
			get
			{
				// Built once and cached, so later changes to All are not reflected; a null All
				// throws here.
				if (_languages == null)
				{
					_languages = new List<Language>();
					foreach (var entry in this.All)
					{
						_languages.Add(new Language { LangCode = entry.Key, LangName = entry.Value });
					}
				}
				return _languages;
			}
		}

		public LanguageProvider (IConfigurator configurator)
		{
			configurator.Configure (this);
		}
	}

}
