/*
 * Drives the settings screen. The constructor seeds IsOnline from the network status and keeps it
 * updated from NetworkStatusChangedMessage, and Init loads the last synchronization record into
 * SyncInfo. Each long-running command publishes a BackgroundActivityMessage with IsActive true
 * before its work and one with IsActive false after it. Switching the online mode goes through
 * DoSwitchOnlineStatusCommand and then DoConnectionCommand, which synchronizes first and reverts
 * IsOnline when that fails. Reset clears the synchronized data and the session before opening
 * login, and sets _resetInProgress so DoConnectionCommand ignores switch requests while it runs.
 */
using System;
using LanreRo.Core.Session;
using System.Threading.Tasks;
using LanreRo.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using LanreRo.Core.Business;
using LanreRo.Core.ViewModels.Common;
using LanreRo.Core.ViewModels.Home;
using LanreRo.Core.ViewModels.Login;
using LanreRo.Core.Cache.Contract;
using Calnetro.Core.Messages;
using Calnetro.Core.Network;
using MvvmCross.Plugins.Messenger;
using LanreRo.Core.Cache.Contract.Dto;
using Calnetro.Core.CommonBusiness;
using Calnetro.Core.Core;
using Calnetro.Core.Core.Cross.Db;

namespace LanreRo.Core.ViewModels.Settings
{
    /// <summary>
    /// Settings viewmodel.
    /// </summary>
    public class SettingsViewModel : BaseViewModel
    {
        #region Fields.

        /// <summary>
        /// Kept in a field because an MvvmCross messenger subscription lasts only as long as its
        /// token is referenced.
        /// </summary>
        private MvxSubscriptionToken _networkStatusToken = null;
        private string _selectedTheme;
        private bool _isOnline;
        private SynchronizationInfoDto _syncInfo;
        private string _syncMsg;
        private MvxCommand _saveCommand;
        private MvxCommand _syncCommand;
        private ICommand _clearCacheCommand;
        private bool _switchinginprogress = false;
        /// <summary>
        /// True only while DoResetCommand is between its confirmation and its end;
        /// DoConnectionCommand returns at once while it is set.
        /// </summary>
        private bool _resetInProgress = false;
        private MvxCommand _backCommand;
        private MvxCommand _resetCommand;
        private MvxCommand _termsConditionCommand;
        private MvxCommand _privacyCommand;

        #endregion

        #region Properties.

        /// <summary>
        /// Gets or sets the messenger.
        /// </summary>
        /// <value>The messenger.</value>
        private IMvxMessenger Messenger { get; set; }

        /// <summary>
        /// Gets or sets the synchronization delegate.
        /// </summary>
        /// <value>The synchronization delegate.</value>
        private ISynchronizationDelegate SyncDelegate { get; set; }

        /// <summary>
        /// Gets or sets the network status.
        /// </summary>
        /// <value>The network status.</value>
        private INetworkStatus NetworkStatus { get; set; }

        /// <summary>
        /// Gets or sets the prompt.
        /// </summary>
        /// <value>The prompt.</value>
        private ICalnetroPrompt Prompt { get; set; }

        #endregion

        #region Constructor.

        /// <summary>
        /// Initializes a new instance of the <see cref="LanreRo.Core.ViewModels.Settings.SettingsViewModel"/> class.
        /// </summary>
        /// <param name="messenger">Messenger.</param>
        /// <param name="ns">Network status.</param>
        /// <param name="sync">Sync.</param>
        /// <param name="prompt">Prompt.</param>
        public SettingsViewModel(IMvxMessenger messenger, INetworkStatus ns, ISynchronizationDelegate sync, ICalnetroPrompt prompt)
        {
            Messenger = messenger;
            SyncDelegate = sync;
            Prompt = prompt;
            NetworkStatus = ns;

            // Writes the field rather than the property, so no change notifications are raised
            // during construction.
            _isOnline = ns.IsConnected;
            // Each status message sets IsOnline and then refreshes every binding, including
            // SyncInfoText and the two derived status values.
            _networkStatusToken = Messenger.Subscribe<NetworkStatusChangedMessage>((message) =>
            {
                IsOnline = message.IsOnlineMode;
                RaiseAllPropertiesChanged();
            });
        }

        /// <summary>
        /// Init this instance.
        /// </summary>
        public async void Init()
        {
            // Loads the same record that GetLastSyncInfo loads; the SyncInfo setter also refreshes
            // SyncInfoText.
            SyncInfo = await SyncDelegate.GetLastSyncInfo(false); 
        }
        #endregion

        #region Binded Properties.

        /// <summary>
        /// Gets or sets the selected theme.
        /// </summary>
        /// <value>The selected theme.</value>
        public string SelectedTheme
        {
            get { return _selectedTheme; }
            set
            {
                _selectedTheme = value;
                RaisePropertyChanged(() => SelectedTheme);
            }
        }

        /// <summary>
        /// Gets the index for the selected status.
        /// </summary>
        /// <value>The index of the selected status.</value>
        public int SelectedOnlineStatus { get { return IsOnline ? 0 : 1; } }

        /// <summary>
        /// Has no field of its own; it mirrors IsOnline and is refreshed by the IsOnline setter.
        /// </summary>
        public bool SelectedOnlineStatusBool { get { return IsOnline; } }

        /// <summary>
        /// Is online?
        /// </summary>
        /// <value><c>true</c> if is online; otherwise, <c>false</c>.</value>
        public bool IsOnline
        {
            get { return _isOnline; }
            set
            {   
                // The two derived status properties have no setters, so this setter must raise
                // their notifications as well, or bound controls would keep the old mode.
                _isOnline = value;
                RaisePropertyChanged(() => IsOnline);
                RaisePropertyChanged(() => SelectedOnlineStatus);
                RaisePropertyChanged(() => SelectedOnlineStatusBool);
            }
        }

        /// <summary>
        /// Gets or sets the sync info.
        /// </summary>
        /// <value>The sync info.</value>
        public SynchronizationInfoDto SyncInfo
        {
            get { return _syncInfo; }
            set
            {
                _syncInfo = value;
                RaisePropertyChanged(() => SyncInfo);
                // SyncInfoText is computed from _syncInfo, so it has to be announced each time the
                // record changes.
                RaisePropertyChanged(() => SyncInfoText);
            }
        }

        /// <summary>
        /// Gets the sync info text.
        /// </summary>
        /// <value>The sync info text.</value>
        public string SyncInfoText
        {
            get 
            {
                // Null means no record has been loaded yet, or it was cleared by a reset.
                if (_syncInfo == null)
                    return "Synchronization not conducted yet.";
                
                // Date fills both the {1:d} short date and the {2:t} short time in the current
                // culture; when IsCompleted is false the sentence reads "Last synchronization
                // failed on …".
                return string.Format("Last synchronization {0} on {1:d} at {2:t}.", _syncInfo.IsCompleted ? "was completed successfully" : "failed", _syncInfo.Date, _syncInfo.Date);
            }
        }

        /// <summary>
        /// Gets or sets the sync message.
        /// </summary>
        /// <value>The sync message.</value>
        public string SyncMsg
        {
            get { return _syncMsg; }
            set
            {
                _syncMsg = value;
                RaisePropertyChanged(() => SyncMsg);
            }
        }
        #endregion

        #region Save command.

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>The save command.</value>
        public ICommand SaveCommand
        {
            // Created on first access and reused, so bindings always get the same command
            // instance.
            get { _saveCommand = _saveCommand ?? new MvxCommand(DoSaveCommand); return _saveCommand; }
        }

        /// <summary>
        /// Does the save command.
        /// </summary>
        public async void DoSaveCommand()
        {
            await DoSaveTheme();

            // Runs only after DoSaveTheme has finished publishing its busy messages.
            ShowViewModel<HomeViewModel>();
        }
        #endregion

        #region Synchronize command.

        /// <summary>
        /// Gets the synchronize command.
        /// </summary>
        /// <value>The synchronize command.</value>
        public ICommand SyncCommand
        {
            get { _syncCommand = _syncCommand ?? new MvxCommand(DoSyncCommand); return _syncCommand; }
        }

        /// <summary>
        /// Does the synchronize command.
        /// </summary>
        public void DoSyncCommand()
        {
            // Runs on a worker thread and is not awaited; DoSyncronize catches its own exceptions,
            // so failures are tracked rather than lost.
            Task.Run(async () => await DoSyncronize());
        }
        #endregion

        #region Clear cache command.

        /// <summary>
        /// Gets the clear cache command.
        /// </summary>
        /// <value>The clear cache command.</value>
        public ICommand ClearCacheCommand
        {
            get { _clearCacheCommand = _clearCacheCommand ?? new MvxCommand(DoClearCacheCommand); return _clearCacheCommand; }
        }

        /// <summary>
        /// Does the clear cache command.
        /// </summary>
        private void DoClearCacheCommand()
        {
            DoClearCache();
        }
        #endregion

        #region Helper Methods.

        /// <summary>
        /// Does the save theme.
        /// </summary>
        public async Task DoSaveTheme()
        {
            // This is needed to simulate the busy indicator.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        public async Task DoSyncronize()
        {
            // Shows the busy state with the text found under the "msgSync" key.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, Message = TextSource.GetText("msgSync") });
          
            try
            {
                // The returned results are not inspected here, so unlike Synchronize this path
                // never fills SyncMsg.
                await SyncDelegate.Synchronize();

                await GetLastSyncInfo();

            }
            catch (Exception ex)
            {
                // The exception is tracked and swallowed, so execution continues to the closing
                // publish below.
                CalnetroEventHandler.CurrentHandler.Track(ex);
            }
            
            // Reached after both success and a caught exception, which clears the busy state
            // either way.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        public void DoClearCache()
        {
            // This is needed to simulate the busy indicator.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });

            try
            {
                // VACUUM runs on the connection of the scope opened just above, which is why it is
                // fetched through DBTransactionScope.Current inside the using block.
                using (var scope = new DBTransactionScope())
                {
                    DBTransactionScope.Current.GetOpenConnection().Execute("VACUUM");
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                // Failures are tracked and swallowed, so the busy state is still cleared
                // afterwards.
                CalnetroEventHandler.CurrentHandler.Track(ex);
            }

            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        /// <summary>
        /// Treats IsOnline as the mode being requested: false means going offline, which needs
        /// confirmation first, while true starts the switch at once.
        /// </summary>
        public void DoSwitchOnlineStatusCommand()
        {
        
            if (!IsOnline)
            { 
                Resolver.CurrentResolver.Resolve<ICalnetroPrompt>().Confirm(
                    TextSource.GetText("msg_syncoffline"),
                    (bool yes) =>
                        {
                            // Confirming starts the switch on a worker thread; declining sets
                            // IsOnline back to true, which restores the online display.
                            if (yes)
                                Task.Run(async () => await DoConnectionCommand());
                            else
                                IsOnline = true;
                        }
                    , null,
                        TextSource.GetText("msgYes"), 
                        TextSource.GetText("msgNo"));
            }
            else
            {
                Task.Run(async () => await DoConnectionCommand());
            }
        }

        /// <summary>
        /// Does the status change.
        /// </summary>
        public async Task DoConnectionCommand()
        {
            // IsOnline is left as it is, so a switch made during a reset is not undone here.
            if (_resetInProgress)
                return;
            
            _switchinginprogress = true;

            bool success = false;
            try
            {
                // Clears messages from any earlier run before a new synchronization.
                SyncMsg = string.Empty;

                if (!IsOnline)
                {
                    await Task.Delay(200);
                    // Both directions synchronize first and change the network mode only when
                    // Synchronize returns true.
                    success = await Synchronize();

                    if (success)
                    {
                        NetworkStatus.SwitchOffline();
                    }
                }
                else
                {
                    success = await Synchronize();
                    if (success)
                    {
                        NetworkStatus.SwitchOnline(true);
                    }
                }

                // Restores the previous mode after a failed synchronization; for example, a
                // requested offline (IsOnline false) whose Synchronize returns false sets IsOnline
                // back to true.
                if (!success)
                    IsOnline = !IsOnline;
            }
            catch (Exception)
            {
                // Covers exceptions raised by SwitchOffline or SwitchOnline, since Synchronize
                // catches its own.
                IsOnline = !IsOnline;
            }
            finally
            {
                _switchinginprogress = false;
            }

        }

        /// <summary>
        /// Synchronize from using sync delegation.
        /// </summary>
        public async Task<bool> Synchronize()
        {
            // Shows the busy state before synchronization starts; the finally below always clears
            // it.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, Message = TextSource.GetText("msgSync") });
         
            try
            {
                var syncResults = await SyncDelegate.Synchronize();

                string msg = "";
                // Joins every message of every result as "* text" plus a newline; two results with
                // one message each give two lines, and no messages at all leave SyncMsg empty.
                foreach (var result in syncResults)
                {
                    foreach (var m in result.Messages)
                    {
                        msg += "* " + m.Text + Environment.NewLine;
                    }
                }

                SyncMsg = msg;

                // Refreshes SyncInfo before the outcome is reported.
                await GetLastSyncInfo();
                // An empty SyncMsg gives the success message and any text gives the error message,
                // but the method returns true in both cases; only an exception makes it return
                // false.
                if (String.IsNullOrEmpty(SyncMsg))
                    Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, MessageType = Calnetro.Core.Messages.MessageType.Success, Message = TextSource.GetText("msgSyncSuccess") });
                else
                    Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, MessageType = Calnetro.Core.Messages.MessageType.Error, Message = TextSource.GetText("msgSyncError") });
            }
            catch (Exception e)
            {
                // Hands the exception over with the "msgSyncError" key and reports failure to
                // DoConnectionCommand.
                Calnetro.Core.ExceptionHandling.ExceptionHandler.HandleException(e, "msgSyncError");
                return false;
            }
            finally
            {
                // Runs after both the return in the catch and the normal return, so the busy state
                // always ends.
                Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
            }

            return true;
        }

        /// <summary>
        /// Gets the last synchronize information.
        /// </summary>
        public async Task GetLastSyncInfo()
        {
            try
            {
                // Any failure is handled below and leaves SyncInfo unchanged.
                SyncInfo = await SyncDelegate.GetLastSyncInfo(false);
            }
            catch (Exception e)
            {
                Calnetro.Core.ExceptionHandling.ExceptionHandler.HandleException(e);
            }
        }
        #endregion

        #region Back command card.

        /// <summary>
        /// Gets the back command.
        /// </summary>
        /// <value>The back command.</value>
        public ICommand BackCommand
        {
            get { _backCommand = _backCommand ?? new MvxCommand(DoBackCommand); return _backCommand; }
        }

        /// <summary>
        /// Does the back command.
        /// </summary>
        private void DoBackCommand()
        {
            // Returns to the home screen without running DoSaveTheme.
            ShowViewModel<HomeViewModel>();
        }
        #endregion

        #region Reset command.

        public ICommand ResetCommand
        {
            get { _resetCommand = _resetCommand ?? new MvxCommand(DoResetCommand); return _resetCommand; }
        }

        /// <summary>
        /// Declining the confirmation returns before any busy message is published or any state
        /// changes.
        /// </summary>
        private async void DoResetCommand()
        {
            var prompt = Resolver.CurrentResolver.Resolve<ICalnetroPrompt>();

            if (!await prompt.ConfirmAsync(TextSource.GetText("msg_resetConfirm"), TextSource.GetText("msgConfirm"), TextSource.GetText("msgYes"), TextSource.GetText("msgNo")))
                return;

            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, Message = TextSource.GetText("msg_resetApp") });
            try
            {
                // Set inside the try so that the catch below can clear it again.
                _resetInProgress = true;

                // Only switches when currently offline; otherwise the network mode is left as it
                // is.
                if (!IsOnline)
                    NetworkStatus.SwitchOnline(true);

                // clear data
                SyncDelegate.Reset();

                // With SyncInfo null, SyncInfoText falls back to the not-yet-synchronized message.
                SyncInfo = null;

                // clear session
                Session.Clear();
 
                // Cleared here on success, and in the catch below when reset throws.
                _resetInProgress = false;

                // go to login ; my code already in async task. dont use task.run to avoid async exception when message showed.
                ShowViewModel<LoginViewModel>();

            }
            catch (Exception e)
            {
                _resetInProgress = false;
                Calnetro.Core.ExceptionHandling.ExceptionHandler.HandleException(e, "msg_resetError");
            }
            finally
            {
                // Clears the busy state on success and on failure, after the navigation or the
                // error handling.
                Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
            }
        }

        #endregion

        #region TermsCondition Command.

        public ICommand TermsConditionCommand
        {
            get { _termsConditionCommand = _termsConditionCommand ?? new MvxCommand(DoTermsConditionCommand); return _termsConditionCommand; }
        }

        public void DoTermsConditionCommand()
        {
            // The anonymous object supplies only termsCondition to TermsConditionViewModel.Init;
            // its privacy parameter is not passed.
            ShowViewModel<TermsConditionViewModel>(new { termsCondition = true });
        }

        #endregion
        #region Privacy Command.

        public ICommand PrivacyCommand
        {
            get { _privacyCommand = _privacyCommand ?? new MvxCommand(DoPrivacyCommand); return _privacyCommand; }
        }

        public void DoPrivacyCommand()
        {
            // Same target screen as the terms command, but only the privacy argument is passed.
            ShowViewModel<TermsConditionViewModel>(new { privacy = true });
        }

        #endregion
    }
}
