/*
 * Value types for validation comparisons; unlike the constraint types, this set adds Date as 3.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;
using System;

namespace LanreRo.Core.Report.Contract.Dto
{
	public enum ReportFieldValidationValueType
	{
		Integer = 0,
		String = 1,
		Double = 2,
		Date = 3
	}
}
