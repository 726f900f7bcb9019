/*
 * Base for exception handlers that share a context dictionary. The static HandleException builds
 * one with an optional message resource key and the silent flag and passes it to the
 * "ExceptionPolicy" policy; the instance HandleException reads the same keys. The instance method
 * takes a messenger and message key from the context, returns the exception untouched if the
 * context marks it shown, and otherwise calls the subclass's Handle. SetShown writes that mark, so
 * a later call with the same context skips Handle.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using MvvmCross.Localization;
using MvvmCross.Plugins.Messenger;
using Calnetro.Dbc;
using static Calnetro.Core.Core.Resolver;

namespace Calnetro.Core.ExceptionHandling
{
	public abstract class ExceptionHandler : IExceptionHandler
	{
		public const string MessengerKey = "messenger";
		public const string MsgKey = "msg";
		public const string ExceptionShown = "exceptionshown";
        public const string SilentKey = "silent";

        public ExceptionHandler()
		{
            Messenger = CurrentResolver.Resolve<IMvxMessenger>();
		}

		public IMvxMessenger Messenger {
			get;
			set;
		}

		public IMvxLanguageBinder TextSource
		{
			get { return new MvxLanguageBinder(Constants.Instance.GeneralNamespace, Constants.Instance.ResourceFileName); }
		}

        private IDictionary<string, object> Context { get; set; }

		public Exception HandleException (Exception exception, Guid handlingInstanceId, IDictionary<string, object> context)
		{
			string msgres = null;
            Context = context;
			if (context != null) {
				if (context.ContainsKey (MessengerKey)) {
					Messenger = context [MessengerKey] as IMvxMessenger;
				}
				if (context.ContainsKey (MsgKey)) {
					msgres = context [MsgKey] as string;
				}
			}

			// An ExceptionShown entry that is not a bool gives null here and counts as not shown;
			// a missing entry is set to false.
			var isShown = new Nullable<bool>(false);
			if (context != null && context.ContainsKey (ExceptionShown)) {
			    isShown = context [ExceptionShown] as Nullable<bool>;
			} else if (context != null) {
				context [ExceptionShown] = false;
			}
			if (isShown.HasValue &&
			    isShown.Value) {
				return exception;
			}

			return Handle (exception, msgres);
		}

	    public void SetShown()
	    {
	        if (Context != null)
	        {
                Context[ExceptionShown] = true;
	        }
	    }

        public bool IsSilent()
        {
            // The cast throws when the context has no silent entry or holds a non-bool there; the
            // static method always sets it.
            return Context != null && ((bool)Context[SilentKey]);
        }

        public static bool HandleException(Exception exc, string msgres = null, bool silent = false)
        {
            var ctx = new Dictionary<string, object>();
            if (!string.IsNullOrEmpty(msgres))
            {
                ctx[MsgKey] = msgres;
            }
            ctx[SilentKey] = silent;
            return ExceptionPolicy.HandleException(exc, "ExceptionPolicy", ctx);
	    }	

        public abstract Exception Handle(Exception exception, string msgres);
	}
}
