/*
 * Publishes an error message only for a WebException when the context is not silent, using
 * localized text for the given key or a fixed default, then marks the context shown; anything else
 * returns unchanged.
 */
using System;
using System.Net;
using Calnetro.Dbc;
using Calnetro.Core.Messages;

namespace Calnetro.Core.ExceptionHandling
{
	public class NetworkErrorHandler : ExceptionHandler
	{
		public override Exception Handle (Exception exception, string msgres)
		{
            if (exception is WebException && !IsSilent())
            {
                string message = "Intenet connection error";
                if (!string.IsNullOrEmpty(msgres))
                {
                    message = TextSource.GetText(msgres);
                }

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
	}
}
