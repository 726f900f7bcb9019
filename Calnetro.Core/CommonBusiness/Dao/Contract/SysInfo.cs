using SQLite;

namespace Calnetro.Core.CommonBusiness.Dao.Contract
{
    /// <summary>
    /// Row of the SYSINFO key/value table (schema version, trial start, stored configurations).
    /// </summary>
    [Table("SYSINFO")]
    public class SysInfo
    {
        [Column("Key")]
        [PrimaryKey]
        public string Key { get; set; }

        [Column("Value")]
        public string Value { get; set; }
    }
}
