/*
 * Declares creating scopes by option and a settable current scope.
 */
namespace Calnetro.Core.Network
{
  public interface INetworkScopeFactory
  {
    INetworkScope CreateScope(NetworkScopeOption option);
    INetworkScope CurrentScope { get; set; }
  }
}
