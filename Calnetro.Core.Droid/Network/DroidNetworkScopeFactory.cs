/*
 * Creates NetworkScope objects and keeps the current scope in the logical call context, so the
 * scope follows the logical flow of a call.
 */
using System;
using System.Runtime.Remoting.Messaging;
using Calnetro.Core.Network;

namespace Calnetro.Core.Droid.Network
{
    public class DroidNetworkScopeFactory : BaseNetworkScopeFactory
    {
        /// <summary>
        /// A random name for each process keeps this slot from colliding with other logical call
        /// data.
        /// </summary>
        private readonly static string name = Guid.NewGuid().ToString("N");

        public override INetworkScope CreateScope(NetworkScopeOption option)
        {
            return new NetworkScope(option);
        }

        public override INetworkScope CurrentScope
        {
            get
            {
                return CallContext.LogicalGetData(name) as INetworkScope;
            }
            set
            {
                CallContext.LogicalSetData(name, value);
            }
        }
    }
}
