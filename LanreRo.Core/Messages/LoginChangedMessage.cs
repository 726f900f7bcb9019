/*
 * Message announcing a login change. The logged-in flag and result status are set after
 * construction.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Messages;

namespace LanreRo.Core.Messages
{
    public class LoginChangedMessage : BaseMessage
    {
        public LoginChangedMessage(object sender) : base(sender) { }

        public bool LoggedIn { get; set; }

        public ResultStatus Status { get; set; }
    }
}
