/*
 * Template kinds; no member has value 2, and SkillLevel is 3.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
	public enum TemplateType
	{
        Survey = 0,
        Report = 1,
        SkillLevel = 3,
	}
}
