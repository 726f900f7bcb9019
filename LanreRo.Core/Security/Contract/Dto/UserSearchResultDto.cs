/*
 * User search result that also carries template-role entries and a flag that tells whether a
 * filter was active.
 */
using System.Collections.Generic;
using Calnetro.Core.CommonBusiness.Dto;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Core.Security.Contract.Dto
{
    public class UserSearchResultDto :BaseSearchResultDto
    {
        public List<UserDto> Users { get; set; }

		public List<ReportTemplateRoleDto> Templates { get; set; }

		public bool IsFilterActive { get; set; }
    }
}
