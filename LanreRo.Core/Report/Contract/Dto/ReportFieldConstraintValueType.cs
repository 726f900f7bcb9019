/*
 * How a constraint's comparison value is typed: integer, string or double.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
	public enum ReportFieldConstraintValueType
	{
		Integer, String, Double
	}
}
