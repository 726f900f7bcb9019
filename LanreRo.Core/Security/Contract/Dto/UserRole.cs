/*
 * User roles stored as integers 0 to 4, from NutritionAdvisor to Admin.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Security.Contract.Dto
{
    public enum UserRole
    {
        NutritionAdvisor = 0,
        FLM = 1,
        SLM = 2,
        Agent = 3,
        Admin = 4
    }
}
