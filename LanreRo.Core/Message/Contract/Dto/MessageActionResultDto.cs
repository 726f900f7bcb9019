/*
 * Action result extended with a message payload.
 */
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Message.Contract.Dto
{
    public class MessageActionResultDto : ActionResultDto
    {
        public MessageDto Message { get; set; }
    }
}
