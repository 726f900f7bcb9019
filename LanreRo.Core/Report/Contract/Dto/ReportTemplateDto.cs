/*
 * Defines a report template as labeled field groups owned by a tenant, together with status, type,
 * file name and ordering.
 */
using System;
using System.Collections.Generic;
using Calnetro.Core.CommonBusiness.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportTemplateDto
    {
        public Guid Id { get; set; }

        public string Label { get; set; }

        public List<ReportFieldGroupDto> Groups { get; set; }

        public TemplateStatus Status { get; set; }

        public Guid TenantId { get; set; }

        public string Filename { get; set; }

        public int Sorder { get; set; }

        public TemplateType Type { get; set; }

        /// <summary>
        /// Returns Label, so a template rendered as text, as in a list, shows by name; the result
        /// is null when no label is set.
        /// </summary>
        public override string ToString()
        {
            return this.Label;
        }
    }
}
