using System.Threading.Tasks;
using Calnetro.Core.CommonBusiness.Contract;
using Calnetro.Core.Network;
using MvvmCross.Plugins.Messenger;

namespace Calnetro.Core.Core
{
    /// <summary>
    /// Base of the business delegates that work against the server when online and locally
    /// otherwise. Services are resolved on first use.
    /// </summary>
    public abstract class BaseDelegate
    {
        private IJsonClient _jsonClient;

        protected IJsonClient JsonClient
        {
            get { return _jsonClient ?? (_jsonClient = Resolver.CurrentResolver.Resolve<IJsonClient>()); }
        }

        protected IMvxMessenger Messenger
        {
            get { return Resolver.CurrentResolver.Resolve<IMvxMessenger>(); }
        }

        protected IMaintainConfigurationService ConfigService
        {
            get { return Resolver.CurrentResolver.Resolve<IMaintainConfigurationService>(); }
        }

        /// <summary>
        /// A current network scope that forces offline or online decides; otherwise the device
        /// connection does. It never throws, so callers can fall back to local data. silent is
        /// accepted for the callers that pass it and changes nothing here.
        /// </summary>
        protected Task<bool> GetNetworkStatus(bool silent = false)
        {
            var scope = BaseNetworkScopeFactory.Factory.CurrentScope;
            if (scope != null && scope.Options == NetworkScopeOption.ForceOffline)
            {
                return Task.FromResult(false);
            }
            if (scope != null && (scope.Options == NetworkScopeOption.ForceOnline || scope.Options == NetworkScopeOption.ForceOnlineSilent))
            {
                return Task.FromResult(true);
            }
            // The platform status may ping the host, so it is read off the calling thread.
            return Task.Run(() => Resolver.CurrentResolver.Resolve<INetworkStatus>().IsConnected);
        }
    }
}
