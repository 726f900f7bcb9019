/*
 * Contract for running a synchronization, collecting its per-item results, and reading, recording
 * or resetting information about the last sync run.
 */
using System.Threading.Tasks;
using LanreRo.Core.Cache.Contract.Dto;
using System.Collections.Generic;

namespace LanreRo.Core.Cache.Contract
{
    public interface ISynchronizationDelegate
    {
        Task<IList<SynchronizationResultDto>> Synchronize();
        Task<SynchronizationInfoDto> GetLastSyncInfo(bool successful = false);
        void SetLastSyncInfo(SynchronizationInfoDto info);
        void Reset();
    }
}
