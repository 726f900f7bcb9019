/*
 * MvvmCross message base that adds a Guid Identifier, which stays Guid.Empty until a sender
 * assigns one.
 */
using System;
using MvvmCross.Plugins.Messenger;

namespace Calnetro.Core.Messages
{
    public class BaseMessage : MvxMessage
    {
        public Guid Identifier
        {
            get;
            set;
        }

        public BaseMessage(object sender)
            : base(sender)
        {
        		Identifier = Guid.Empty;
        }
    }
}
