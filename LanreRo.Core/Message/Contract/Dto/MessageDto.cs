/*
 * Concrete message type adding nothing to the shared base fields.
 */
namespace LanreRo.Core.Message.Contract.Dto
{
    public class MessageDto : MessageBaseDto
    {
    }
}
