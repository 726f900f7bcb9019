/*
 * Ties a report template to an author role and a list of user roles, and shows as the template's
 * label when rendered as text.
 */
using LanreRo.Core.Security.Contract.Dto;
using System;
using System.Collections.Generic;
using Calnetro.Core.CommonBusiness.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportTemplateRoleDto
    {
        public Guid Id { get; set; }

        public ReportTemplateDto Template { get; set; }

        public RoleDto AuthorRole { get; set; }

        public List<RoleDto> UserRoles { get; set; }

        /// <summary>
        /// Falls back to an empty string when no template is attached, so rendering an unlinked
        /// entry does not dereference null.
        /// </summary>
        public override string ToString()
        {
            if(this.Template != null)
            {
                return this.Template.Label;
            }

            return string.Empty;
        }
    }
}
