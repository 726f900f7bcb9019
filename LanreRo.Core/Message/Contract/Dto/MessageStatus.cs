/*
 * States a message can be in: new, read or removed.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Message.Contract.Dto
{
	public enum MessageStatus
	{
		New,
		Read,
		Removed
	}
}
