/*
 * A report entry bundled with its template and with flags saying whether it may be edited or
 * deleted.
 */
using Calnetro.Core.CommonBusiness.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportCompleteDto : ReportEntryDto
    {
        public ReportTemplateDto Template { get; set; }

        public bool AllowDelete { get; set; }

        public bool AllowEdit { get; set; }
    }
}
