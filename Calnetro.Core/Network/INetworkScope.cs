/*
 * Declares a disposable network scope holding options, disposed state and the prior scope.
 */
using System;

namespace Calnetro.Core.Network
{
    public interface INetworkScope: IDisposable
    {
        NetworkScopeOption Options { get; set; }
        bool IsDisposed { get; }
        INetworkScope PriorScope { get; }
    }
}
