/*
 * Publishes any exception as an error message through the messenger, using localized text for the
 * given key or a fixed default, unless the context is silent. Publishing also marks the context as
 * shown.
 */
using System;
using Calnetro.Core.Messages;

namespace Calnetro.Core.ExceptionHandling
{
	public class GenericErrorHandler : ExceptionHandler
	{
		#region implemented abstract members of ExceptionHandler

		
        public override Exception Handle(Exception exception, string msgres)
		{
            var message = "Connection Error";
            if (!string.IsNullOrEmpty(msgres))
            {
                message = TextSource.GetText(msgres);
            }

            if (!IsSilent())
            {
                Messenger.Publish(new BackgroundActivityMessage(this)
                {
                    IsActive = true,
                    Message = message,
                    MessageType = MessageType.Error,
                });
                SetShown();
            }
		    return exception;
		}

		#endregion
	}
}
