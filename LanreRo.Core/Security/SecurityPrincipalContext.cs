/*
 * Holds the current principal in a settable property for ISecurityPrincipalContex.
 */
namespace LanreRo.Core.Security
{
    public class SecurityPrincipalContext : ISecurityPrincipalContex
    {
        public IDalnetixPrincipal CurrentPrincipal { get; set; }
    }
}
