using System.Collections.Generic;
using Calnetro.Dbc;
using Calnetro.Core.Configuration;

namespace Calnetro.Core.Localization
{
	public class LanguageProvider : ILanguageProvider
	{
		List<Language> _et;
		public Dictionary<string, string> All
		{
			get;
			set;
		}

		/// <summary>
		/// Built once from All on first read, so later changes to All are not reflected in the
		/// list.
		/// </summary>
		public List<Language> ET
		{
			get
			{
				if (_et == null)
				{
					_et = new List<Language>();
					foreach (var o in this.All)
					{
						_et.Add(new Language { LangCode = o.Key, LangName = o.Value });
					}
				}
				return _et;
			}
		}

		public LanguageProvider (IConfigurator configurator)
		{
			// Configure fills All from the object's entry in the XML config.
			configurator.Configure (this);
		}
	}

}
