/*
 * Key/value access to SYSINFO rows. The generic Find and Save keep any value as a JSON string
 * under its key.
 */
using Calnetro.Core.CommonBusiness.Dao.Contract;
using Calnetro.Core.Core.Cross.Db;
using Newtonsoft.Json;

namespace Calnetro.Core.CommonBusiness.Dao
{
    /// <summary>
    /// SYSINFO rows by Key; the typed Find and Save keep the value as JSON.
    /// </summary>
    public class SysInfoDao : BaseDao<SysInfo>, ISysInfoDao
    {
        public override bool IsTransient(SysInfo entity)
        {
            using (new DBTransactionScope())
            {
                // A row counts as new when no row with its Key exists yet, so Save inserts on a
                // new key and overwrites on an existing one.
                return GetConnection().Find<SysInfo>(entity.Key) == null;
            }
        }

        public T Find<T>(object id)
        {
            var row = Find(id);
            // A missing row gives default(T), for example null for a class or 0 for an int.
            return row == null ? default(T) : JsonConvert.DeserializeObject<T>(row.Value);
        }

        public T Save<T>(string key, T value)
        {
            Save(new SysInfo { Key = key, Value = JsonConvert.SerializeObject(value) });
            return value;
        }
    }
}
