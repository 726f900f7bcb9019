/*
 * Polls connectivity on a System.Threading.Timer and writes the result into an INetworkStatus.
 * Host, Interval and PingAddress are set from outside, and the constructor hands the watcher to
 * the configurator. On each tick the app counts as online only if the host is reachable and a
 * single ping to PingAddress exits with status 0.
 */
using Calnetro.Core.Network;
using Calnetro.Core.Configuration;
using System.Threading;
using MvvmCross.Plugins.Network.Reachability;
using Java.Lang;

namespace Calnetro.Core.Droid.Network
{
    public class NetworkStatusWatcher : INetworkStatusWatcher
    {
        Timer _timer;
        static object _lock = new object();
        IMvxReachability _reachability;


        public NetworkStatusWatcher(IMvxReachability reach, IConfigurator conf)
        {
            _reachability = reach;
            conf.Configure(this);
        }

        public IMvxReachability Reachabilty
        {
            get;
            set;
        }

        public void Start(INetworkStatus ns)
        {
            lock(_lock)
            {
                // A due time of 0 runs the first check at once, and later checks repeat every
                // Interval milliseconds. Each call to Start replaces _timer.
                _timer = new Timer((state) => {

                    // The && short-circuits, so the ping only runs when the host is reachable.
                    ns.IsConnected = _reachability.IsHostReachable(Host) && IsConnectedToInternet();

                }, null, 0, Interval);
            }
        }

        public void Suspend()
        {
            _timer.Dispose();
        }

        public string Host
        {
            get;
            set;
        }

        public int Interval
        {
            get;
            set;
        }

        public string PingAddress { get; set; }

        public bool IsConnectedToInternet()
        {
            Runtime runtime = Runtime.GetRuntime();
            try
            {
                Process proc = runtime.Exec("/system/bin/ping -c 1 " + PingAddress);
                // WaitFor blocks the timer thread until ping exits; exit code 0 means a reply
                // arrived.
                int mPingResult = proc.WaitFor();
                proc.Destroy();
                return mPingResult == 0;
            }
            catch (System.Exception)
            {

            }
            // Any exception while running the ping is reported as offline.
            return false;
        }

        public bool Check()
        {
            return _reachability.IsHostReachable(Host);
        }
    }
}
