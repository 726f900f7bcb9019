/*
 * A disposable scope that carries a NetworkScopeOption. On construction it installs itself as the
 * factory's current scope, and on disposal it restores the nearest earlier scope that is still
 * open. Scopes form a chain through PriorScope, and they may be disposed out of order.
 */
using System;
using Calnetro.Core.Network;

namespace Calnetro.Core.Droid.Network
{
    public class NetworkScope : INetworkScope
    {
        private INetworkScope _priorScope;

        private NetworkScopeOption _option;
        /// <summary>
        /// Starts true and becomes false only when the constructor installs this scope, so Dispose
        /// changes nothing for a scope that was never installed.
        /// </summary>
        private bool _isDisposed = true;

        public INetworkScope PriorScope
        {
            get { return _priorScope; }
        }

        public NetworkScopeOption Options
        {
            get { return _option; }
            set { _option = value; }
        }

        public NetworkScope() : this(NetworkScopeOption.RequiresNew)
        {
        }

        public NetworkScope(NetworkScopeOption option)
        {
            this._option = option;

            var selectNewScope = true;
            var supressFlow = false;

            // Only make scope changes if the selected scope has a different option
            if (_priorScope != null && _priorScope.Options == option)
            {
                selectNewScope = false;
            }

            if (selectNewScope)
            {
                // Remembers whichever scope was current, so nested scopes build a chain back to
                // the outermost one.
                _priorScope = BaseNetworkScopeFactory.Factory.CurrentScope;
                _isDisposed = false;
                if (supressFlow)
                {

                    BaseNetworkScopeFactory.Factory.CurrentScope = null;
                }
                else
                {
                    BaseNetworkScopeFactory.Factory.CurrentScope = this;
                }
            }
        }

        public void Dispose()
        {
            if (!IsDisposed)
            {
                // Example: A is created, then B with prior A. Disposing A first only marks A
                // disposed, since B is current. Disposing B then skips A and sets current to A's
                // prior, here null.
                if (BaseNetworkScopeFactory.Factory.CurrentScope == this)
                {
                    // revert to the prior scope
                    INetworkScope currentNetworkScope = _priorScope;
                    while (currentNetworkScope != null && currentNetworkScope.IsDisposed)
                    {
                        currentNetworkScope = currentNetworkScope.PriorScope;
                    }

                    BaseNetworkScopeFactory.Factory.CurrentScope = currentNetworkScope;
                }
                _isDisposed = true;
            }
        }

        public Boolean IsDisposed
        {
            get { return _isDisposed; }
        }

        private void CheckDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException("NetworkScope");
            }
        }
    }
}
