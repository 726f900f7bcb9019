using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
	/// <summary>
	/// Whether a report is in use.
	/// </summary>
	public enum ReportStatus
	{
        Inactive = 0,
        Active = 1,
	}
}
