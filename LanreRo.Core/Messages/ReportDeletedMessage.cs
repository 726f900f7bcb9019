/*
 * Message announcing that a report was deleted; it carries only the sender.
 */
using Calnetro.Core.Messages;

namespace LanreRo.Core.Messages
{
    public class ReportDeletedMessage : BaseMessage
    {
        public ReportDeletedMessage(object sender) : base(sender)
        {
        }
    }
}
