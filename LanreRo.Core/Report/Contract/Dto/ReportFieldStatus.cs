/*
 * Whether a report field is active (1) or inactive (0).
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
	public enum ReportFieldStatus
	{
        Inactive = 0,
        Active = 1,
	}
}
