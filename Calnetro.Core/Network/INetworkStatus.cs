/*
 * Declares connectivity state, online switching with raiseevent defaulting to true, offline
 * switching, and watcher suspend and start.
 */
namespace Calnetro.Core.Network
{
    public interface INetworkStatus
    {
        INetworkStatusWatcher NetworkWatcher { get; set; }
        bool IsConnected { get; set; }
        bool CanOverride { get; set; }
        void SwitchOnline(bool raiseevent = true);
        void SwitchOffline();
        void SuspendWatcher();
        void StartWatcher();
    }
}
