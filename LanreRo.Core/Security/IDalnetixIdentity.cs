/*
 * Identity extended with a settable UserDto for the user it represents.
 */
using Calnetro.Core.Common;
using System.Security.Principal;
using LanreRo.Core.Security.Contract.Dto;

namespace LanreRo.Core.Security
{
    public interface IDalnetixIdentity : IIdentity
    {
        UserDto User { get; set; }
    }
}
