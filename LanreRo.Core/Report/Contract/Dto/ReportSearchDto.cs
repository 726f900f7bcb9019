/*
 * Search criteria for reports, adding sync mode, creation date and author to the shared search
 * base.
 */
using LanreRo.Core.Security.Contract.Dto;
using System;
using Calnetro.Core.CommonBusiness.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportSearchDto : BaseSearchDto
    {
        public bool IsSync { get; set; }

        public DateTime? CreatedDate { get; set; }

        public UserDto Author { get; set; }
    }
}
