/*
 * Principal that exposes its identity as the extended identity type.
 */
using System.Security.Principal;

namespace LanreRo.Core.Security
{
    public interface IDalnetixPrincipal : IPrincipal
    {
        IDalnetixIdentity DalnetixIdentity { get; set; }
    }
}
