/*
 * Shared message fields on top of ObjectWithIdDto: creation and change times, owning user, kind,
 * text and a New, Read or Removed status. MessageDto and MessageFilterDto derive from it.
 */
using System;
using Calnetro.Core.Core.Dto;
using LanreRo.Core.Security.Contract.Dto;

namespace LanreRo.Core.Message.Contract.Dto
{
    public class MessageBaseDto : ObjectWithIdDto
    {
        public DateTime CreatedDate { get; set; }

        public DateTime ModifiedDate { get; set; }

        public UserDto User { get; set; }

        public MessageType Type { get; set; }

        public string Message { get; set; }

        public MessageStatus Status { get; set; }
    }
}
