/*
 * Kinds of event a message reports, such as registration or orders.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Message.Contract.Dto
{
	public enum MessageType
	{
        UserRegister,
        UserLogin,
        Screenshot,
        NewOrder
	}
}
