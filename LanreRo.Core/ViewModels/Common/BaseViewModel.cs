/*
 * Shared base for the app's MvvmCross view models. When it is constructed, it sends any view model
 * other than the login and forgot-password screens to LoginViewModel if the session holds no user.
 * It also seeds the static online flag and subscribes to network change messages. The signed-in
 * user, the tenant and the permission flags are all read from the session under string keys that
 * LoginViewModel writes after a successful login. The home, back and screenshot commands are
 * created lazily and then cached. The screenshot path builds a message that subclasses can adjust
 * or cancel through ConfigureMessage before it is sent.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Threading.Tasks;
using System.Windows.Input;
using Calnetro.Core.CommonBusiness.Dao.Contract;
using static Calnetro.Core.Core.Resolver;
using Calnetro.Core.Network;
using Calnetro.Core.Messages;
using System;
using MvvmCross.Plugins.JsonLocalization;
using MvvmCross.Localization;
using System.Linq;
using Calnetro.Core.ExceptionHandling;

using LanreRo.Core.Message.Contract;

using Calnetro.Core.Core;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Geolocator.Abstractions;
using Plugin.Geolocator;

namespace LanreRo.Core.ViewModels.Common
{
    public class BaseViewModel : MvxViewModel, IDisposable
    {
        #region Dependencies

        protected virtual Calnetro.Core.Session.IAppSession Session => Calnetro.Core.Session.BaseAppSession.Current;

        protected virtual IMvxMessenger Messenger => CurrentResolver.Resolve<IMvxMessenger>();

        /// <summary>
        /// Kept in a field so the messenger subscription made in the constructor stays registered
        /// until Dispose releases it.
        /// </summary>
        private MvxSubscriptionToken _networkStatustoken;
        private INetworkStatus NetworkStatus => CurrentResolver.Resolve<INetworkStatus>();
        /// <summary>
        /// A new binder is built on every read; LoginViewModel raises a change on this property
        /// after loading another language, so bindings fetch their text again.
        /// </summary>
        public IMvxLanguageBinder TextSource => new MvxLanguageBinder(Calnetro.Core.Constants.Instance.GeneralNamespace, Calnetro.Core.Constants.Instance.ResourceFileName);
        #endregion


        #region Fields

        private bool _isBusy;
        /// <summary>
        /// Static, so one value is shared by every view model, and each instance's subscription
        /// writes to the same flag.
        /// </summary>
        private static bool _isOnline;

        protected string CurrentUserKey = "CurrentUser";
        protected string ImageKey = "Image";
        protected string SelectedUserKey = "SelectedUser";
        protected string SelectedCategoryKey = "SelectedCategory";
        protected string CurrentUserTenantKey = "CurrentUserTenant";

        /// <summary>
        /// Key of the marker that LoginViewModel's reset saves; the reset runs only while this
        /// marker is absent.
        /// </summary>
        protected string VersionKey = "IsVer4";
        #endregion

        #region Properties

        public BaseViewModel()
        {
            // The two login screens are excluded so that opening them without a signed-in user
            // does not trigger another redirect to login.
            if (!(new[] { typeof(ViewModels.Login.LoginViewModel), typeof(ViewModels.Login.ForgotPasswordViewModel) }).Contains(GetType()) && CurrentUser == null)
            {
                ShowViewModel<ViewModels.Login.LoginViewModel>();
            }

            _isOnline = NetworkStatus.IsConnected;

            // On each network change the shared flag is updated and all properties are raised, so
            // bindings that depend on IsOnline refresh.
            _networkStatustoken = Messenger.Subscribe<NetworkStatusChangedMessage>(message =>
            {
                IsOnline = message.IsOnlineMode;
                RaiseAllPropertiesChanged();
            });
        }

        public ISysInfoDao SysInfo { get { return CurrentResolver.Resolve<ISysInfoDao>(); } }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public static bool IsOnline
        {
            get
            {
                return _isOnline;
            }

            set
            {
                _isOnline = value;
            }
        }

        /// <summary>
        /// Hides an inherited member of the same name and returns whatever the session holds under
        /// CurrentUserKey, which is the UserDto stored by LoginViewModel; the permission properties
        /// below guard against it being null.
        /// </summary>
        public new LanreRo.Core.Security.Contract.Dto.UserDto CurrentUser
        {
            get { return Session.Get<LanreRo.Core.Security.Contract.Dto.UserDto>(CurrentUserKey); }
        }        

        public Guid CurrentUserTenant
        {
            get { return Session.Get<Guid>(CurrentUserTenantKey); }
        }

        #endregion

        #region Commands

        private MvxCommand _homeCommand;

        public ICommand HomeCommand
        {
            get
            {
                // Created on first read and reused afterwards, so every binding receives the same
                // command instance.
                _homeCommand = _homeCommand ?? new MvxCommand(DoHomeCommand);
                return _homeCommand;
            }
        }

        public void DoHomeCommand()
        {
            ShowViewModel<ViewModels.Home.HomeViewModel>();
        }

        #region Screenshot

        public ICommand ScreenshotCommand
        {
            get
            {
                _screenshotCommand = _screenshotCommand ?? new MvxCommand(DoScreenshotCommand);
                return _screenshotCommand;
            }
        }

        private void DoScreenshotCommand()
        {
            // Because ScreenshotTaken is async void, the task returned by Task.Run completes when
            // it reaches its first await; errors are handled inside ScreenshotTaken, not through
            // this task.
            Task.Run(() => ScreenshotTaken());
        }
        #endregion

        #endregion

    	#region Dispose

        public virtual void DisposeImpl() { }

        public void Dispose()
        {
            DisposeImpl();
            _networkStatustoken?.Dispose();
        }

        #endregion

        #region Screenshot and Audit

        public async void ScreenshotTaken()
        {
            try
            {
                IMessageDelegate messageDelegate = CurrentResolver.Resolve<IMessageDelegate>();

                // Id is Guid.Empty, both dates are the current UTC time, and the message is
                // attributed to the user the session currently holds.
                var newMessage = new LanreRo.Core.Message.Contract.Dto.MessageDto
                {
                    Id = Guid.Empty,
                    Type = LanreRo.Core.Message.Contract.Dto.MessageType.Screenshot,
                    User = CurrentUser,
                    Status = LanreRo.Core.Message.Contract.Dto.MessageStatus.New,
                    CreatedDate = DateTime.UtcNow,
                    ModifiedDate = DateTime.UtcNow

                };

                // ConfigureMessage lets a subclass fill in or change the message; returning false
                // skips sending it.
                if(ConfigureMessage(newMessage))
                {
                    await messageDelegate.Update(newMessage);
                }
                
            }
            catch (Exception ex)
            {
                // Any failure, including resolving the delegate, goes to the shared exception
                // handler instead of escaping the async void method.
                ExceptionHandler.HandleException(ex, null, true);
            }
        }

        protected virtual bool ConfigureMessage(LanreRo.Core.Message.Contract.Dto.MessageDto message)
        {
            return true;
        }
        #endregion

        #region Common

        /// <summary>
        /// Each permission flag is false when there is no user or when the user has no Permissions
        /// object.
        /// </summary>
        public bool IsCreateReportInRole => CurrentUser != null && CurrentUser.Permissions != null && CurrentUser.Permissions.AncestorReportCreatePermission;
        public bool CanViewTemplate => CurrentUser != null && CurrentUser.Permissions != null && CurrentUser.Permissions.ViewTemplatePermission;
        public bool HasOfflineAccess => CurrentUser != null && CurrentUser.Permissions != null && CurrentUser.Permissions.OfflineAccessPermission;

        #region Back

        private MvxCommand _backCommand;
        private MvxCommand _screenshotCommand;

        /// <summary>
        /// Bind this to send back command to go to a previous screen.
        /// </summary>
        public virtual ICommand BackCommand
        {
            get
            {
                _backCommand = _backCommand ?? new MvxCommand(DoBackCommand);
                return _backCommand;
            }
        }

        private void DoBackCommand()
        {
            Close(this);
        }
        #endregion

        #endregion


        #region Location

        public async Task<Position> GetLocation()
        {
            // Permission is requested only when the checked status is not Granted, and the
            // request's result for Location replaces the checked status.
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
            if (status != PermissionStatus.Granted)
            {
                status = (await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Location }))[Permission.Location];
            }

            if (status == PermissionStatus.Granted)
            {
                var locator = CrossGeolocator.Current;
                // Returns null without asking for a position when the device's location service is
                // off.
                if (!locator.IsGeolocationEnabled)
                    return null;

                locator.DesiredAccuracy = 50;
                // Makes up to three attempts, each with a 5000 ms timeout: failures on retry 0 and
                // 1 are swallowed and the loop tries again, and the failure on retry 2 is
                // rethrown, so a caller may wait about 15 seconds before seeing an exception.
                for (int retry = 0; ; retry++)
                    try
                    {
                        return await locator.GetPositionAsync(5000, null, false);
                    }
                    catch (Exception ex)
                    {
                        if (retry >= 2)
                            throw ex;
                    }
            }

            return null;
        }

        #endregion


        #region analytics
        /// <summary>
        /// Tracks an identified visitor on an app
        /// </summary>
        protected void TrackSessionInfo()
        {
            var user = CurrentUser;

            // Sends the user's id as the identity, with username, Name and email as traits; it
            // reads CurrentUser from the session, so it must run after the user is stored there,
            // as DoLoginCommand does.
            CalnetroEventHandler.CurrentHandler.Identify(user.Id.ToString(), new System.Collections.Generic.Dictionary<string, string>
            {
                { "name", user.Username },
                { "firstName", user.Name },
                { "email", user.Email }
            });
        }
        #endregion
    }
}
