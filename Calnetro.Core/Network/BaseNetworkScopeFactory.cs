/*
 * Base for network scope factories, which also holds the process-wide factory. That factory is
 * resolved lazily from Resolver.CurrentResolver unless it is set first.
 */
using Calnetro.Core.Core;

namespace Calnetro.Core.Network
{
    /// <summary>
    /// Factory is the registered INetworkScopeFactory, resolved on first use.
    /// </summary>
    public abstract class BaseNetworkScopeFactory : INetworkScopeFactory
    {
        private static INetworkScopeFactory _factory;

        public static INetworkScopeFactory Factory
        {
            get { return _factory ?? (_factory = Resolver.CurrentResolver.Resolve<INetworkScopeFactory>()); }
            // Setting a factory bypasses resolution, and setting null makes the next get resolve
            // again.
            set { _factory = value; }
        }

        public abstract INetworkScope CreateScope(NetworkScopeOption option);

        public abstract INetworkScope CurrentScope { get; set; }
    }
}
