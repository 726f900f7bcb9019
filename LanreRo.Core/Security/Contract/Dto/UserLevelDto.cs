/*
 * User with a name, a numeric level and a role id that cannot be null.
 */
using System;
namespace LanreRo.Core.Security.Contract.Dto
{
    public class UserLevelDto
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid RoleId { get; set; }

        public int Level { get; set; }
    }
}
