/*
 * Lets a user request a password email. The send command rejects an empty address with an alert,
 * and otherwise calls the security delegate's ForgotPassword, publishing busy and idle background
 * activity messages around the call. On a valid result it sets EmailSuccessful, awaits the success
 * alert and then closes the view model. An invalid result only shows a prompt and leaves the view
 * open. Exceptions go to ExceptionHandler.
 */
using System;
using LanreRo.Core.Security.Contract;
using Calnetro.Core.Core;
using Calnetro.Core.CommonBusiness;
using System.Windows.Input;
using LanreRo.Core.ViewModels.Common;
using MvvmCross.Core.ViewModels;
using Calnetro.Core.ExceptionHandling;
using Calnetro.Core.Messages;

namespace LanreRo.Core.ViewModels.Login
{
    public class ForgotPasswordViewModel : BaseViewModel
    {

        /// <summary>
        /// Starts as an empty string rather than null, so the Length check in DoSendEmailCommand
        /// works before any input is bound.
        /// </summary>
        string _email = "";
        public ISecurityDelegate SecurityDelegate { get; set; }
        ICalnetroPrompt Prompt { get; set; }
        public ForgotPasswordViewModel(ISecurityDelegate sd, ICalnetroPrompt prompt)
        {
            SecurityDelegate = sd;
            Prompt = prompt;
        }
        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                RaisePropertyChanged(() => Email);
            }
        }

        bool _emailSuccessful;
        public bool EmailSuccessful
        {
            get { return _emailSuccessful; }
            set
            {
                _emailSuccessful = value;
                RaisePropertyChanged(() => EmailSuccessful);
            }
        }

        ICommand _sendEmailCommand;
        public ICommand SendEmailCommand
        {
            get
            {
                // Created lazily once, so every binding gets the same command instance.
                _sendEmailCommand = _sendEmailCommand ?? new MvxCommand(DoSendEmailCommand);
                return _sendEmailCommand;
            }
        }
        void DoSendEmailCommand()
        {
            // Only a zero-length address is caught here. Whitespace or malformed text goes to the
            // server, and its IsValid result decides.
            if (Email.Length == 0)
            {
                Prompt.Alert(TextSource.GetText("msgEmailEmpty")
                             , null
                             , TextSource.GetText("msgValidationError")
                             , "OK");
                return;
            }
            DoSendEmail();
        }
        /// <summary>
        /// Declared async void so the command returns at the first await. Because failures cannot
        /// reach the caller, they are caught inside.
        /// </summary>
        async void DoSendEmail()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                var result = await SecurityDelegate.ForgotPassword(Email);
                if (result.IsValid)
                {
                    EmailSuccessful = true;
                    await Prompt.AlertAsync(TextSource.GetText("msgEmailSuccessful")
                             , ""
                             , "OK");
                    // Runs only after the awaited success alert completes, so the alert is shown
                    // before the view closes.
                    Close(this);
                }
                else
                {
                    await Prompt.AlertAsync(TextSource.GetText("msgEnterValidEmail")
                             , ""
                             , "OK");

                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
            // Sits after the try/catch, so the idle message is published on success, on an invalid
            // result and after an exception.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

    }
}
