/*
 * What a field constraint governs: whether a field shows or is required.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
	public enum ReportFieldConstraintType
	{
		Visible, Mandatory
	}
}
