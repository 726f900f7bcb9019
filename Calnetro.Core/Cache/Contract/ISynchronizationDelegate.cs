/*
 * Declares the contract for running a synchronization pass that yields a result list, and for
 * reading and recording last-sync information.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Calnetro.Core.Cache.Contract.Dto;

namespace Calnetro.Core.Cache.Contract
{
    public interface ISynchronizationDelegate
    {
        Task<IList<SynchronizationResultDto>> Synchronize();

        Task<SynchronizationInfoDto> GetLastSyncInfo(bool successful = false);

        void SetLastSyncInfo(SynchronizationInfoDto info);
    }
}
