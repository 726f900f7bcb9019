/*
 * Extends IDao over SysInfo with generic typed find and key-based save.
 */
using Calnetro.Core.Core.Dao;

namespace Calnetro.Core.CommonBusiness.Dao.Contract
{
    public interface ISysInfoDao : IDao<SysInfo>
    {
        T Find<T>(object id);

        T Save<T>(string key, T value);
    }
}
