/*
 * Backs the home screen by building a greeting from the session user and localized text, and by
 * exposing commands that open settings, messages, report creation, report lists and template
 * categories. Logout asks for confirmation, then clears the session and the settings cache before
 * showing login. The injected messenger is kept in a property that hides the base class's resolved
 * one. The online state is read once from the injected network status and exposed through an
 * instance property that hides the base class's static flag.
 */
using MvvmCross.Core.ViewModels;
using LanreRo.Core.Security.Contract;
using LanreRo.Core.ViewModels.Common;
using MvvmCross.Plugins.Messenger;
using System.Windows.Input;
using Calnetro.Core.CommonBusiness;
using static Calnetro.Core.Core.Resolver;

using Calnetro.Core.Network;
using Calnetro.Core.Messages;
using Calnetro.Core.ModuleSettings;
using LanreRo.Core.Cache.Contract;
using System;
using System.Linq;
using Calnetro.Core.CommonBusiness.Dao.Contract;
using LanreRo.Core.Load.Contract.Dto;
using Calnetro.Core.Core;
using Calnetro.Core.Session;

namespace LanreRo.Core.ViewModels.Home
{
    /// <summary>
    /// Provides ui and action data to the HomeView
    /// </summary>
    public class HomeViewModel : BaseViewModel
    {
        #region Dependencies

        /// <summary>
        /// Inside this class, Messenger means this injected instance, not the base class's resolved
        /// one.
        /// </summary>
        private IMvxMessenger Messenger { get; set; }

        #endregion

        #region Fields
        private MvxSubscriptionToken _networkStatusToken;
        private bool _isOnline;
        private MvxCommand _logoutCommand;
        private MvxCommand _settingsCommand;
        private ICommand _messagesCommand;
        private MvxCommand _newReportCommand;
        private MvxCommand _reportListCommand;
        private MvxCommand _viewTemplateCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Runs after BaseViewModel's constructor, which has already redirected to login when no
        /// user is in the session. That constructor has also subscribed its own network handler
        /// through the resolved messenger.
        /// </summary>
        public HomeViewModel(IMvxMessenger messenger, ISecurityService securityService, INetworkStatus ns)
        {
            Messenger = messenger;
            // This field is separate from BaseViewModel's static online flag. It is set once here
            // and never updated, because the subscription handler is empty.
            _isOnline = ns.IsConnected;            

            // The token is kept so the subscription lives as long as this view model. The
            // messenger holds subscriptions weakly unless told otherwise.
            _networkStatusToken = Messenger.Subscribe<NetworkStatusChangedMessage>(message =>
            {

            });
        }

        /// <summary>
        /// Does nothing; all setup happens in the constructor.
        /// </summary>
        public async void Init()
        {
        }

        /// <summary>
        /// Hides the static BaseViewModel.IsOnline for this view model. Setting it raises a change
        /// for this property only.
        /// </summary>
        public bool IsOnline
        {
            get { return _isOnline; }
            set
            {
                _isOnline = value;
                RaisePropertyChanged(() => IsOnline);
            }
        }

        /// <summary>
        /// Reads the same session key as CurrentUser.
        /// </summary>
        public new LanreRo.Core.Security.Contract.Dto.UserDto User
        {
            get { return Session.Get<LanreRo.Core.Security.Contract.Dto.UserDto>(CurrentUserKey); }
        }

        /// <summary>
        /// Example: the name "Ana Maria" gives "Hi Ana," then a newline and the "pghome_welcome"
        /// text. A null user or a blank name gives "Hi," followed by the same text.
        /// </summary>
        public string WelcomeMessage
        {
            get
            {
                var message = "Hi";
                if (CurrentUser != null && !String.IsNullOrWhiteSpace(CurrentUser.Name))
                {
                    // Takes the first space-separated word of the name; an empty name is left out.
                    var firstName = CurrentUser.Name.Split(" ".ToArray(), StringSplitOptions.RemoveEmptyEntries)[0];
                    message += $" {firstName}";
                }
                message += $",{Environment.NewLine}{TextSource.GetText("pghome_welcome")}";

                return (message);
            }
        }

        #endregion

        #region Commands

        public ICommand LogoutCommand
        {
            get
            {
                // The command is created on first read and reused afterwards, so repeated bindings
                // share one instance. The other commands follow the same pattern.
                _logoutCommand = _logoutCommand ?? new MvxCommand(DoLogoutCommand);
                return _logoutCommand;
            }
        }

        /// <summary>
        /// Declining the prompt leaves the session and caches as they are. Confirming clears both
        /// before navigating to login.
        /// </summary>
        public async void DoLogoutCommand()
        {
            var message = TextSource.GetText("msgSureLogout");

            if (await CurrentResolver.Resolve<ICalnetroPrompt>().ConfirmAsync(message, TextSource.GetText("msgConfirm"), TextSource.GetText("msgYes"), TextSource.GetText("msgNo")))
            {
                //clear session and caches
                Session.Clear();
                CurrentResolver.Resolve<ISettingsCache>().Clear();
                ShowViewModel<ViewModels.Login.LoginViewModel>();
            }
        }

        public ICommand SettingsCommand
        {
            get
            {
                _settingsCommand = _settingsCommand ?? new MvxCommand(DoSettingsCommand);
                return _settingsCommand;
            }
        }

        public void DoSettingsCommand()
        {
            ShowViewModel<Settings.SettingsViewModel>();
        }


        public ICommand MessagesCommand => _messagesCommand ?? (_messagesCommand = new MvxCommand(DoMessagesCommand));

        private void DoMessagesCommand()
        {
            ShowViewModel<Message.MessageSearchViewModel>();
        }


        public ICommand NewReportCommand
        {
            get
            {
                _newReportCommand = _newReportCommand ?? new MvxCommand(DoNewReportCommand);
                return _newReportCommand;
            }
        }

        /// <summary>
        /// Navigation happens without checking IsCreateReportInRole, so any gating on that
        /// permission is left to the view.
        /// </summary>
        private void DoNewReportCommand()
        {
            ShowViewModel<Report.ReportUserViewModel>();
        }

        public ICommand ReportListCommand
        {
            get
            {
                _reportListCommand = _reportListCommand ?? new MvxCommand(DoReportListCommand);
                return _reportListCommand;
            }
        }

        private void DoReportListCommand()
        {
            ShowViewModel<Report.ReportListViewModel>();
        }

        public ICommand ViewTemplateCommand
        {
            get
            {
                _viewTemplateCommand = _viewTemplateCommand ?? new MvxCommand(DoViewTemplateCommand);
                return _viewTemplateCommand;
            }
        }

        /// <summary>
        /// Navigation happens without checking CanViewTemplate, so any gating on that permission is
        /// left to the view.
        /// </summary>
        private void DoViewTemplateCommand()
        {
            ShowViewModel<Template.TemplateCategoryViewModel>();
        }
        #endregion
    }
}
