/*
 * Declares storage of named configurations held as JObject or string, with checks, typed parsing
 * into a reference type and removal; every member's configuration name defaults to null.
 */
using Newtonsoft.Json.Linq;

namespace Calnetro.Core.CommonBusiness.Contract
{
    public interface IMaintainConfigurationService
    {
        bool IsConfigured(string configname = null);

        JObject GetConfig(string configname = null);

        T GetParsedConfig<T>(string configname = null) where T : class;

        bool Store(JObject config, string configname = null);

        bool Store(string config, string configname = null);

        void Remove(string configname = null);

        string GetConfigAsString(string configname = null);
    }
}
