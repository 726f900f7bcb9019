/*
 * Carries a tenant's Guid identifier and name as plain settable properties.
 */
using System;

namespace LanreRo.Core.Tenant.Contract.Dto
{
    public class TenantDto
    {
        public Guid Id { set; get; }

        public string Name { set; get; }
    }
}
