/*
 * Message tied to synchronization that carries only its sender.
 */
using Calnetro.Core.Messages;

namespace LanreRo.Core.Messages
{
    public class SynchronizationMessage : BaseMessage
    {
        public SynchronizationMessage(object sender) : base(sender)
        {
        }
    }
}
