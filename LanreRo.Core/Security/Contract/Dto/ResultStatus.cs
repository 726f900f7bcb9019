/*
 * Outcome of an operation; Success is an alias of OK, which is 0.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Security.Contract.Dto
{
	public enum ResultStatus
	{
		OK,
		ValidationError,
		Error,
		Success = OK
    }
}
