/*
 * Action result that also carries the affected user.
 */
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Security.Contract.Dto
{
    public class UserActionResultDto : ActionResultDto
    {
        public UserDto User { get; set; }
    }
}
