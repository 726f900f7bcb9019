/*
 * A search result of complete reports, with a flag saying whether a filter shaped the result.
 */
using System.Collections.Generic;
using Calnetro.Core.CommonBusiness.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportSearchResultDto : BaseSearchResultDto
    {
        public List<ReportCompleteDto> Reports { get; set; }

        public bool IsFilterActive { get; set; }
    }
}
