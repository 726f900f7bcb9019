using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
	/// <summary>
	/// Whether a report is in use, and where it stands in its workflow (SUBMITTED is Complete).
	/// </summary>
	public enum ReportStatus
	{
        Inactive = 0,
        Active = 1,
        Draft = 2,
        Complete = 3,
        SUBMITTED = Complete,
        Deleted = 4,
	}
}
