/*
 * A search result listing report templates together with a result status.
 */
using System.Collections.Generic;
using Calnetro.Core.CommonBusiness.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportTemplateSearchResultDto : BaseSearchResultDto
    {
        /// <summary>
        /// Templates starts as an empty list, so callers can add to it or iterate over it without a
        /// null check.
        /// </summary>
        public ReportTemplateSearchResultDto()
        {
            this.Templates = new List<ReportTemplateDto>();
        }

        public List<ReportTemplateDto> Templates { get; set; }

        public ResultStatus Status { get; set; }
    }
}
