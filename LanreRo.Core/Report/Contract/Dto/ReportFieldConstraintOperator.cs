/*
 * Comparison operators for field constraints. Values 0 to 9 match ReportFieldValidationOperator
 * one for one.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
	public enum ReportFieldConstraintOperator
	{
		EqualTo = 0,
		GreaterThan = 1,
		LessThan = 2,
		GreaterThanEqualTo = 3,
		LessThanEqualTo = 4,
		Contains = 5,
		EndsWith = 6,
		StartsWith = 7,
		IsEmpty = 8,
		IsNotEmpty = 9
	}
}
