/*
 * Extends the shared action result with the complete report it concerns.
 */
using LanreRo.Core.Security.Contract.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportActionResultDto : ActionResultDto
    {
        public ReportCompleteDto Report { get; set; }
    }
}
