/*
 * Declares asynchronous location lookup returning an AuditInfoDto, watcher start and stop, and
 * settable age, timeout and disabled options.
 */
using System.Threading.Tasks;
using Calnetro.Core.Core.Dto;

namespace Calnetro.Core.CommonBusiness.Contract
{
    public interface IGeoLocationService
    {
        Task<AuditInfoDto> GetLocation();
        void StartWatcher();
        void StopWatcher();

        int MaximumAge { get; set; }
        int Timeout { get; set; }
        bool IsDisabled { get; set; }
        bool IsLocationServicesEnabled { get; }
    }
}
