/*
 * User search criteria that add a parent user and a tenant id to the base search fields.
 */
using System;
using Calnetro.Core.CommonBusiness.Dto;

namespace LanreRo.Core.Security.Contract.Dto
{
    public class UserSearchDto : BaseSearchDto
    {
        public UserDto Parent { get; set; }

        public Guid TenantId { get; set; }
    }
}
