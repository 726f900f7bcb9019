/*
 * Declares a host and interval watcher started with an INetworkStatus, with suspend and check.
 */
namespace Calnetro.Core.Network
{
    public interface INetworkStatusWatcher
    {
        string Host { get; set; }
        int Interval { get; set; }
        void Start(INetworkStatus ns);
        void Suspend();
        bool Check();
    }
}
