/*
 * Role record scoped to a tenant; a null ParentId means the role has no parent.
 */
using System;

namespace LanreRo.Core.Security.Contract.Dto
{
	public class RoleDto
	{
		public Guid Id { get; set; }

		public string Name { get; set; }

		public Guid? ParentId { get; set; }

        public Guid TenantId { get; set; }
	}
}
