/*
 * Comparison operators for field validation rules, numbered 0 to 9 the same as the constraint
 * operators.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
	public enum ReportFieldValidationOperator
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
