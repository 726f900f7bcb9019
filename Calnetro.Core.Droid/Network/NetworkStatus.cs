/*
 * Tracks whether the app is online and publishes a NetworkStatusChangedMessage on the messenger
 * whenever that state changes. The constructor starts the watcher at once and passes itself to it,
 * so the watcher's timer updates the state through the IsConnected setter. CanOverride decides
 * whether those automatic updates are accepted. SwitchOffline clears it, so the watcher can no
 * longer change the state, and SwitchOnline sets it again.
 */
using Calnetro.Core.Network;
using MvvmCross.Plugins.Messenger;
using Calnetro.Core.Messages;
using System;

namespace Calnetro.Core.Droid.Network
{
    public class NetworkStatus : INetworkStatus
    {
        private IMvxMessenger _msg;
        /// <summary>
        /// Starts as true, so a first watcher write of true publishes nothing; only a change to
        /// false raises a message.
        /// </summary>
        private bool _isconnected = true;

        public NetworkStatus(INetworkStatusWatcher nw, IMvxMessenger msg)
        {
            _msg = msg;
            NetworkWatcher = nw;
            CanOverride = true;
            // Must run after NetworkWatcher is assigned, because StartWatcher does nothing while
            // it is null.
            StartWatcher();
        }

        public void SuspendWatcher()
        {
            if (NetworkWatcher != null)
            {
                NetworkWatcher.Suspend();
            }
        }

        public void StartWatcher()
        {
            if (NetworkWatcher != null)
            {
                NetworkWatcher.Start(this);
            }
        }

        public INetworkStatusWatcher NetworkWatcher { get; set; }

        public bool IsConnected
        {
            get
            {
                //Android not always instantly replays if online
                if (!_isconnected && CanOverride)
                {
                    // Reading while offline runs a synchronous reachability check and may publish
                    // a message as a side effect; for example, offline with the host reachable
                    // flips the state to true and publishes. Check tests host reachability only,
                    // without the ping.
                    _isconnected = NetworkWatcher.Check();
                    if (_isconnected)
                        RaiseStatusChanged();
                }
                return _isconnected;
            }
            set
            {
                //some reachabilities could be flipping
                if (value == _isconnected)
                    return;

                //some reachabilties could be assigning this
                if(CanOverride)
                {
                    // Called from the watcher's timer callback, which runs on a thread-pool
                    // thread.
                    _isconnected = value; 
                    RaiseStatusChanged();
                }
            }
        }

        private void RaiseStatusChanged()
        {
            _msg.Publish(new NetworkStatusChangedMessage(this) { IsOnlineMode = _isconnected });
        }

        public bool CanOverride { get; set; }

        public void SwitchOnline(bool raiseevent = true)
        {
            try
            {
                CanOverride = true;
                // Sets the state directly, without asking the watcher, and publishes even if
                // already online unless raiseevent is false.
                _isconnected = true;

                if (raiseevent)
                {
                    RaiseStatusChanged();
                }
            }
            catch (Java.Lang.Exception)
            {
                throw new NotSupportedException();
            }
        }

        public void SwitchOffline()
        {
            //watcher is useless
            CanOverride = false; 
            // Assigned directly because, with CanOverride now false, the setter would ignore the
            // change.
            _isconnected = false;
            RaiseStatusChanged();
        }
    }
}
