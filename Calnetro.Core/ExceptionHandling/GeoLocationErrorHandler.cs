/*
 * Publishes an error message only for GeoLocationException and its subclasses and ignores the
 * silent flag; other exceptions pass through untouched.
 */
using System;
using Calnetro.Core.Messages;
using Calnetro.Core.CommonBusiness.Contract;

namespace Calnetro.Core.ExceptionHandling
{
	public class GeoLocationErrorHandler : ExceptionHandler
	{
		public override Exception Handle (Exception exception, string msgres)
		{
            var ex = exception as GeoLocationException;
            if (ex != null)
            {
                // A caller-supplied key wins; otherwise accuracy failures get "error_GPS_accuracy"
                // and other location failures get "error_GPS", both looked up as localized text.
                if (string.IsNullOrEmpty(msgres))
                {
                    msgres = "error_GPS";
                    if (ex is GPSAccuracyUnavailableException)
                    {
                        msgres = "error_GPS_accuracy";
                    }
                }

                Messenger.Publish(new BackgroundActivityMessage(this)
                {
                    IsActive = true,
                    Message = TextSource.GetText(msgres),
                    MessageType = MessageType.Error,
                });
                SetShown();
            }

            return exception;
		}
	}
}
