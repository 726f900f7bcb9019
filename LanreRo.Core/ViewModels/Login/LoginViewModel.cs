/*
 * Backs the login screen by holding the entered credentials and the chosen language and signing in
 * through the security delegate. On success it stores the user and tenant in the session that
 * BaseViewModel reads, then opens HomeViewModel. Progress and error texts are published as
 * BackgroundActivityMessage through the injected messenger. Other commands compare the installed
 * app version with the server's required one, open the forgot-password screen, and run a local
 * reset guarded by a marker in SysInfo. Changing Language reloads the text resources and refreshes
 * TextSource bindings.
 */
using System.Threading.Tasks;
using System.Globalization;
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
using MvvmCross.Plugins.Messenger;
using LanreRo.Core.Cache.Contract;
using LanreRo.Core.Security.Contract;
using LanreRo.Core.ViewModels.Common;
using LanreRo.Core.ViewModels.Home;
using Calnetro.Core.CommonBusiness;
using Calnetro.Core.CommonBusiness.Dao.Contract;
using Calnetro.Core.Core;
using static Calnetro.Core.Core.Resolver;
using Calnetro.Core.ExceptionHandling;
using Calnetro.Core.Localization;
using Calnetro.Core.Messages;
using MvvmCross.Plugins.JsonLocalization;
using MvvmCross.Core.Views;
using System.Net;
using System;
using System.Windows.Input;

using System.Collections.Generic;
using System.Linq;
using Plugin.VersionTracking;
using Plugin.DeviceInfo;
using Plugin.Share;
using Calnetro.Core.Tasks;
namespace LanreRo.Core.ViewModels.Login
{
    /// <summary>
    /// Provides ui and action data to the LoginView
    /// </summary>
    public class LoginViewModel : BaseViewModel
    {
        #region Dependencies

        private IMvxTextProviderBuilder Builder { get; set; }
        /// <summary>
        /// Injected instance that hides the base class Messenger; every publish in this class goes
        /// through it.
        /// </summary>
        private IMvxMessenger Messenger { get; set; }
        private ISecurityDelegate SecurityDelegate { get; set; }
        private ISynchronizationDelegate SyncDelegate { get; set; }
        /// <summary>
        /// Hides BaseViewModel.SysInfo and resolves the same ISysInfoDao on each read.
        /// </summary>
        public ISysInfoDao SysInfo { get { return CurrentResolver.Resolve<ISysInfoDao>(); } }

        #endregion

        #region Fields

        private string _username;
        private string _password;
        private bool _remember;
        private Language _language;
        private List<Language> _languages;
        private MvxCommand _loginCommand;
        private MvxCommand _checkAppVerCommand;
        /// <summary>
        /// Starts true; DoAppVerCheckCommand sets it to false when a mandatory update is declined,
        /// and to true when the required version is not mandatory or not newer.
        /// </summary>
        private bool _isDisabled = true;
        private MvxCommand _forgotPasswordCommand;
        private MvxCommand _resetCommand;
        #endregion

        #region Properties
        public LoginViewModel(IMvxTextProviderBuilder builder, IMvxMessenger messenger, ISecurityDelegate securityDelegate, ILanguageProvider langProvider, ISynchronizationDelegate sync)
        {
            // Builder is assigned before Language, because setting Language calls ChangeLanguage,
            // which uses Builder to load resources.
            Builder = builder;
            Messenger = messenger;
            SecurityDelegate = securityDelegate;
            Languages = langProvider.Languages;
            // Defaults to en-US, and First throws InvalidOperationException if the provider lists
            // no language with that code; because _language starts null, this assignment passes
            // the change check and loads that language's resources.
            Language = Languages.First(x => x.LangCode == "en-US");
            SyncDelegate = sync;

        }

        public void Init()
        {

        }

        public string Username
        {
            get { return _username; }
            set
            {
                _username = value;
                RaisePropertyChanged(() => Username);
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        public bool Remember
        {
            get { return _remember; }
            set
            {
                _remember = value;
                RaisePropertyChanged(() => Remember);
            }
        }

        public Language Language
        {
            get { return _language; }
            set
            {
                // Resources are reloaded only when a different language is chosen; assigning the
                // current one again does nothing.
                if (_language != value)
                {
                    _language = value;
                    RaisePropertyChanged(() => Language);
                    ChangeLanguage();
                }
            }
        }

        public List<Language> Languages
        {
            get { return _languages; }
            set
            {
                _languages = value;
                RaisePropertyChanged(() => Languages);
            }
        }

        public bool IsDisabled
        {
            get
            {
                return _isDisabled;
            }

            set
            {
                _isDisabled = value;
                RaisePropertyChanged(() => IsDisabled);
            }
        }

        #endregion

        #region Commands

        public ICommand LoginCommand
        {
            get
            {
                _loginCommand = _loginCommand ?? new MvxCommand(DoLoginCommand);
                return _loginCommand;
            }
        }

        /// <summary>
        /// Tries to log in with user credentials
        /// </summary>
        public async void DoLoginCommand()
        {
            // Both fields must be non-empty; otherwise only the wrong-login message is published
            // and the delegate is not called.
            if (!String.IsNullOrEmpty(Username) && !String.IsNullOrEmpty(Password))
            {

                Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, Message = TextSource.GetText("pglogon_authorize") });
                try
                {
                    var res = await SecurityDelegate.Login(Username, Password);

                    if (res.IsAuthorized)
                    {
                        // The user and its tenant are stored before TrackSessionInfo and
                        // navigation, because CurrentUser and CurrentUserTenant are read back from
                        // the session under these keys.
                        Session.Add(CurrentUserKey, res.User);
                        Session.Add(CurrentUserTenantKey, res.User.TenantId);

                        TrackSessionInfo();

                        ShowViewModel<HomeViewModel>();
                    }
                    else
                        Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, Message = TextSource.GetText("msgWrongLoginInformation"), MessageType = MessageType.Error });
                }
                catch (WebException ex)
                {
                    // A connection failure maps to the no-connection text; any other WebException
                    // status, and any other exception, maps to the generic connection error.
                    if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        ExceptionHandler.HandleException(ex, "msgNoConnection");

                    else
                        ExceptionHandler.HandleException(ex, "msgConnectionError");
                }
                catch (Exception ex)
                {
                    ExceptionHandler.HandleException(ex, "msgConnectionError");
                }

                // Reached after a success, a rejected login or a handled exception, since both
                // catch blocks swallow the error; it turns the activity indicator off.
                Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
            }
            else Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, Message = TextSource.GetText("msgWrongLoginInformation"), MessageType = MessageType.Error });
        }

        public ICommand CheckAppVerCommand
        {
            get
            {
                _checkAppVerCommand = _checkAppVerCommand ?? new MvxCommand(DoAppVerCheckCommand);
                return _checkAppVerCommand;
            }
        }

        public async void DoAppVerCheckCommand()
        {
            // The check is skipped when the shared IsOnline flag is false.
            if (!IsOnline)
                return;

            try
            {
                var versionTracker = CrossVersionTracking.Current;
                var deviceInfo = CrossDeviceInfo.Current;

                var currentVer = new Version(String.Join(".", versionTracker.CurrentVersion.Split('.').Take(3)));
                var res = await SecurityDelegate.GetRequiredAppVer();
                var requiredVer = new Version(String.Join(".", res.Version.Version.Split('.').Take(3)));

                // A mandatory newer version asks the user to update; confirming opens the
                // platform's store link, while declining sets IsDisabled to false.
                if (res.Version.Mandatory && requiredVer > currentVer)
                {

                    if (await CurrentResolver.Resolve<ICalnetroPrompt>().ConfirmAsync(TextSource.GetText("msgVersionUpdate"), TextSource.GetText("msgVersionUpdateTitle"), TextSource.GetText("msgUpdate"), "Cancel"))
                    {
                        switch (deviceInfo.Platform)
                        {
                            case Plugin.DeviceInfo.Abstractions.Platform.Android:
                                await CrossShare.Current.OpenBrowser(res.Version.AndroidUrl);
                                break;
                            case Plugin.DeviceInfo.Abstractions.Platform.iOS:
                                await CrossShare.Current.OpenBrowser(res.Version.IosUrl, new Plugin.Share.Abstractions.BrowserOptions { UseSafariWebViewController = false });
                                break;
                            case Plugin.DeviceInfo.Abstractions.Platform.WindowsPhone:
                            case Plugin.DeviceInfo.Abstractions.Platform.Windows:
                            case Plugin.DeviceInfo.Abstractions.Platform.WindowsTablet:
                                await CrossShare.Current.OpenBrowser(res.Version.UwpUrl);
                                break;
                            // Other platforms open nothing.
                            default:
                                break;
                        }
                    }
                    else
                    {
                        IsDisabled = false;
                    }
                }
                else
                {
                    // When the update is not mandatory, a newer required version only shows an
                    // alert, and this branch sets IsDisabled to true whether or not the alert was
                    // shown.
                    if (requiredVer > currentVer)
                    {
                        await CurrentResolver.Resolve<ICalnetroPrompt>().AlertAsync(TextSource.GetText("msgVersionUpdate"), TextSource.GetText("msgVersionUpdateTitle"), "OK");
                    }
                    IsDisabled = true;
                }
            }
            catch(Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError");
            }


        }

        #endregion

        private void ChangeLanguage()
        {
            // Loads the text resources for the chosen code, then raises TextSource so bound texts
            // are looked up again through a new binder.
            Builder.LoadResources(_language.LangCode);
            RaisePropertyChanged(() => TextSource);
        }

        public async Task<bool> IsTrialValid()
        {
            var dao = CurrentResolver.Resolve<ISysInfoDao>();
            var startDateKey = dao.Find("TRIAL_START_DATE");

            // On the first call today's date is stored as the trial start and the trial counts as
            // valid.
            if (startDateKey == null) //dates have not been set yet
            {
                dao.Save(new SysInfo { Key = "TRIAL_START_DATE", Value = DateTime.Today.ToString(CultureInfo.CurrentCulture) });
            }
            else
            {
                // The date is saved and parsed with the current culture; the trial stays valid
                // while start plus 15 days is not before today, so a trial started on day 0
                // returns true through day 15 and false from day 16.
                var startDate = DateTime.Parse(startDateKey.Value, CultureInfo.CurrentCulture);
                if (startDate.AddDays(15) < DateTime.Today)
                {
                    return false;
                }
            }
            return true;
        }

        public ICommand ForgotPasswordCommand
        {
            get
            {
                _forgotPasswordCommand = _forgotPasswordCommand ?? new MvxCommand(DoForgotPasswordCommand);
                return _forgotPasswordCommand;
            }
        }

        private void DoForgotPasswordCommand()
        {
            ShowViewModel<ForgotPasswordViewModel>();

        }

        public ICommand ResetCommand
        {
            get
            {
                _resetCommand = _resetCommand ?? new MvxCommand(DoResetCommand);
                return _resetCommand;
            }
        }

        private void DoResetCommand()
        {
            // Once VersionKey has been saved, every later call returns here, so the sync reset and
            // session clear repeat only until one call gets through to saving the marker.
            if(SysInfo.Find<string>(VersionKey) != null)
            {
                return;
            }

            try
            {
                SyncDelegate.Reset();
                Session.Clear();
                // Saved last, so if Reset or Clear throws, no marker is written and the next call
                // tries again.
                SysInfo.Save(VersionKey, "true");
            }
            catch(Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msg_resetError");
            }
        }
    }
}
