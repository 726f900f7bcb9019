/*
 * Account states: new (0), active (1) or inactive (2).
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Security.Contract.Dto
{
	public enum UserStatus
	{
        New = 0,
        Active = 1,
        Inactive = 2
	}
}
