/*
 * Tracks every exception with the event handler and returns it unchanged, showing nothing and
 * leaving the shown mark alone.
 */
using System;

using Calnetro.Core.Core;

namespace Calnetro.Core.ExceptionHandling
{
	public class LoggingHandler : ExceptionHandler
	{
		public LoggingHandler ()
		{
		}

		public override Exception Handle (Exception ex, string msgres)
		{
            CalnetroEventHandler.CurrentHandler.Track(ex);
			return ex;
		}
	}
}
