/*
 * Login credentials: a username and a password, with a separate password-hash field.
 */
using System;

namespace LanreRo.Core.Security.Contract.Dto
{
    public class LoginDto
    {
        public String Username { get; set; }

        public String Password { get; set; }

        public String PasswordHash { get; set; }
    }
}
