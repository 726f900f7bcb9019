/*
 * Groups a report field can belong to, valued 0 to 3 in declaration order.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
	public enum ReportFieldGroupType
	{
		Before, Skill, After, Table
	}
}
