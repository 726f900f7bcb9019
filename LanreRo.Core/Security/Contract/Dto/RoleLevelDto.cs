/*
 * Role with a name, a numeric level and a parent id that cannot be null.
 */
using System;
namespace LanreRo.Core.Security.Contract.Dto
{
    public class RoleLevelDto
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid ParentId { get; set; }

        public int Level { get; set; }
    }
}
