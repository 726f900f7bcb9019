/*
 * Keeps configurations as strings in SYSINFO through ISysInfoDao and reads them back as raw text,
 * a JObject or a typed object. Every read goes through GetConfigAsString, so a missing row gives
 * null from each getter and false from IsConfigured. A write replaces the row with the same key,
 * because the DAO's Save inserts or updates by key.
 */
using Calnetro.Core.CommonBusiness.Contract;
using Calnetro.Core.CommonBusiness.Dao.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Calnetro.Core.CommonBusiness
{
    /// <summary>
    /// Named JSON configurations kept as SYSINFO rows (Key = name, Value = JSON), so they survive a
    /// restart; a null name means the entry "config".
    /// </summary>
    public class MaintainConfigurationService : IMaintainConfigurationService
    {
        private ISysInfoDao SysInfoDao { get; set; }

        public MaintainConfigurationService(ISysInfoDao sysInfoDao)
        {
            SysInfoDao = sysInfoDao;
        }

        public bool IsConfigured(string configname = null)
        {
            return GetConfigAsString(configname) != null;
        }

        public JObject GetConfig(string configname = null)
        {
            var config = GetConfigAsString(configname);
            // A stored string that is not valid JSON makes JObject.Parse throw instead of
            // returning null.
            return config == null ? null : JObject.Parse(config);
        }

        public T GetParsedConfig<T>(string configname = null) where T : class
        {
            var config = GetConfigAsString(configname);
            return config == null ? null : JsonConvert.DeserializeObject<T>(config);
        }

        public bool Store(JObject config, string configname = null)
        {
            // Formatting.None stores the JSON compactly on one line.
            return Store(config.ToString(Formatting.None), configname);
        }

        public bool Store(string config, string configname = null)
        {
            SysInfoDao.Save(new SysInfo { Key = configname ?? "config", Value = config });
            // The method returns true whenever Save returns, and a failed save surfaces as an
            // exception instead of false.
            return true;
        }

        public void Remove(string configname = null)
        {
            SysInfoDao.Delete(configname ?? "config");
        }

        public string GetConfigAsString(string configname = null)
        {
            var row = SysInfoDao.Find(configname ?? "config");
            return row == null ? null : row.Value;
        }
    }
}
