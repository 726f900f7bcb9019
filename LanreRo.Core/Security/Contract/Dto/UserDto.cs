/*
 * User record that carries credentials, tenant, parent user, role (held as an enum, an optional id
 * and a role object), status and permissions.
 */
using System;

namespace LanreRo.Core.Security.Contract.Dto
{
    public class UserDto
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public Guid TenantId { get; set; }

        public UserDto Parent { get; set; }

        public UserRole Role { get; set; }

        public Guid? RoleId { get; set; }

        public RoleDto UserRole { get; set; }

        public UserStatus Status { get; set; }

        public UserPermissionDto Permissions { get; set; }

        /// <summary>
        /// Returns only Name, which is null when unset, so any list or text that formats a user
        /// shows just this name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
