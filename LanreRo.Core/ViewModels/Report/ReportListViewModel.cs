/*
 * Lists the current user's reports for a date. A load starts from Init on a thread-pool task, from
 * LoadCommand, or whenever a ReportDeletedMessage arrives. Every path runs DoLoad, which wraps the
 * delegate call in busy and idle messages and sends exceptions to ExceptionHandler. Assigning
 * ReportSearchResult copies its Reports into ReportList and refreshes every property. Selecting a
 * report navigates to ReportSummaryViewModel with that report's Id.
 */
using System;
using System.Collections.Generic;
using LanreRo.Core.Report.Contract;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.ViewModels.Common;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using Calnetro.Core.Core;
using System.Threading.Tasks;
using LanreRo.Core.Messages;
using Calnetro.Core.ExceptionHandling;
using MvvmCross.Plugins.Messenger;
using Calnetro.Core.Messages;
using Calnetro.Core.Services;

namespace LanreRo.Core.ViewModels.Report
{
    public class ReportListViewModel : BaseViewModel
    {
        /// <summary>
        /// Kept in a field so the subscription lives as long as the view model. The MvvmCross
        /// messenger drops a subscription once its token is collected.
        /// </summary>
        private MvxSubscriptionToken _reportDeletedToken;
        IReportDelegate ReportDelegate { get; set; }
        /// <summary>
        /// Defaults to today. Setting Date only raises a change and does not reload, so a load must
        /// be triggered afterwards.
        /// </summary>
        DateTime _date = DateTime.Today;
        ReportSearchResultDto _reportSearchResult;
        List<ReportCompleteDto> _reportList;

        public ReportListViewModel(IReportDelegate reportDelegate)
        {
            ReportDelegate = reportDelegate;
            // Any deleted report triggers a full reload of the current date's list instead of
            // removing a single entry.
            _reportDeletedToken = Messenger.Subscribe<ReportDeletedMessage>((message) =>
            {
                DoLoad();
            });
        }
        public void Init()
        {
            // DoLoad is async void, so this task finishes as soon as DoLoad reaches its first
            // await. The rest continues without being awaited.
            Task.Run(() =>
            {
                DoLoad();
            });
        }
        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                RaisePropertyChanged(() => Date);
            }
        }
        public ReportSearchResultDto ReportSearchResult
        {
            get { return _reportSearchResult; }
            set
            {
                _reportSearchResult = value;
                // Reports is copied into ReportList before the broadcast below, so list bindings
                // see the new rows.
                ReportList = _reportSearchResult.Reports;
                // Raises change for every property, so Date, ReportSearchResult and ReportList
                // bindings all refresh together.
                RaiseAllPropertiesChanged();
            }
        }
        public List<ReportCompleteDto> ReportList
        {
            get { return _reportList; }
            set
            {
                _reportList = value;
                RaisePropertyChanged(() => ReportList);
            }
        }
        MvxCommand _loadCommand;
        public ICommand LoadCommand
        {
            get
            {
                _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }
        void DoLoadCommand()
        {
            DoLoad();
        }
        MvxCommand<ReportCompleteDto> _reportSelectedCommand;
        public ICommand ReportSelectedCommand
        {
            get
            {
                _reportSelectedCommand = _reportSelectedCommand ?? new MvxCommand<ReportCompleteDto>(DoReportSelectedCommand);
                return _reportSelectedCommand;
            }
        }
        void DoReportSelectedCommand(ReportCompleteDto entry)
        {
            // The Id is passed as an anonymous-object navigation parameter named id.
            ShowViewModel<ReportSummaryViewModel>(new { id = entry.Id });
        }


        async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                // With no current user, nothing is fetched and the existing list stays as it is.
                // The busy and idle messages are still published.
                if (CurrentUser != null)
                {
                    // The date is converted with ToUTCKind before it is sent to the delegate.
                    ReportSearchResult = await ReportDelegate.List(Date.ToUTCKind(), CurrentUser);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

    }
}
