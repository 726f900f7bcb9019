/*
 * Holds the current principal, readable and replaceable by callers.
 */
namespace LanreRo.Core.Security
{
    public interface ISecurityPrincipalContex
    {
        IDalnetixPrincipal CurrentPrincipal { get; set; }
    }
}
