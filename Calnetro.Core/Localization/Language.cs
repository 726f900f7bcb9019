/*
 * Pairs a language code with a display name; ToString returns the name alone, which is null until
 * set.
 */
namespace Calnetro.Core.Localization
{
    public class Language
    {
        public Language()
        {
        }

        public string LangCode
        {
            get;
            set;
        }

        public string LangName
        {
            get;
            set;
        }

        public override string ToString()
        {
            return LangName;
        }
    }
}
