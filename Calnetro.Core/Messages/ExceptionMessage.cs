/*
 * Message carrying an exception object, which stays null unless the sender sets ExceptionObject.
 */
using System;

namespace Calnetro.Core.Messages
{
    public class ExceptionMessage : BaseMessage
    {
        public Exception ExceptionObject
        {
            get;
            set;
        }

        public ExceptionMessage(object sender)
            : base(sender)
        {
        }
    }
}
