/*
 * Login response carrying a status, a token and the user.
 */
using System;

namespace LanreRo.Core.Security.Contract.Dto
{
    public class LoginResultDto
    {
        public LoginResultDto()
        {
        }

        /// <summary>
        /// Read-only and derived: true only when Status equals ResultStatus.OK.
        /// </summary>
        public bool IsAuthorized { get { return Status == ResultStatus.OK; } }

        public ResultStatus Status { get; set; }

        public String Token { get; set; }

        public UserDto User { get; set; }      
    }
}
