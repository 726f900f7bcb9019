/*
 * Adapts ICalnetroPrompt to the injected IUserDialogs. The callback forms start the dialog and
 * return at once, and the Task forms hand back the dialog's own task for awaiting.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Calnetro.Core.CommonBusiness;

namespace Calnetro.Core.Droid.CommonBusiness
{
    /// <summary>
    /// The Android prompts, shown through the Acr.UserDialogs dialogs that the app registers.
    /// </summary>
    public class CalnetroPrompt : ICalnetroPrompt
    {
        readonly IUserDialogs _dialogs;

        public CalnetroPrompt(IUserDialogs dialogs)
        {
            _dialogs = dialogs;
        }

        public void Alert(string message, Action onOk = null, string title = null, string okText = null)
        {
            // onOk runs in a continuation after the alert task ends, whether it completed, faulted
            // or was cancelled, and a null onOk is skipped.
            _dialogs.AlertAsync(message, title, okText).ContinueWith(t => onOk?.Invoke());
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            return _dialogs.AlertAsync(message, title, okText);
        }

        public void Confirm(string message, Action<bool> onConfirm, string title = null, string okText = null, string cancelText = null)
        {
            // The user's choice reaches onConfirm through the config's OnAction.
            _dialogs.Confirm(new ConfirmConfig { Message = message, OnAction = onConfirm, Title = title, OkText = okText, CancelText = cancelText });
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
        {
            return _dialogs.ConfirmAsync(message, title, okText, cancelText);
        }
    }
}
