/*
 * Shows the summary of one report and lets the user edit it, open a skill category or mark the
 * report deleted. Init parses the id and stores Parent; setting ReportId starts DoLoad on the
 * thread pool, and DoLoad fetches the report through the delegate and assigns Report. The Report
 * setter derives Categories and then raises change notifications for all properties, so the
 * computed button flags refresh once data arrives. When Parent is non-empty, back and successful
 * delete go to HomeViewModel instead of closing. Async work is bracketed by
 * BackgroundActivityMessage publications that switch an activity indicator on and off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LanreRo.Core.Messages;
using LanreRo.Core.Report.Contract;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.ViewModels.Common;
using LanreRo.Core.ViewModels.Home;
using Calnetro.Core.CommonBusiness;
using Calnetro.Core.Core;
using Calnetro.Core.ExceptionHandling;
using Calnetro.Core.Messages;
using MvvmCross.Core.ViewModels;

namespace LanreRo.Core.ViewModels.Report
{
    public class ReportSummaryViewModel : BaseViewModel
    {
        /// <summary>
        /// Source of report detail and update calls, set once by the constructor.
        /// </summary>
        private IReportDelegate ReportDelegate { get; set; }

        public ReportSummaryViewModel(IReportDelegate reportDelegate)
        {
            ReportDelegate = reportDelegate;
        }

        #region PROPERTY (Parent)

        private string _parent;
        /// <summary>
        /// A non-empty value changes the exit path of back and delete to HomeViewModel; Init sets
        /// it after ReportId, so a load may already be running.
        /// </summary>
        public string Parent
        {
            get { return _parent; }
            set { _parent = value;RaisePropertyChanged(() => Parent); }
        }
        #endregion

        #region PROPERTY (EditButtonHidden)

        private bool _editButtonHidden;
        public bool EditButtonHidden
        {
            // The getter ignores the backing field and reads AllowEdit from Report; the button is
            // hidden while Report is still loading.
            get { return Report == null || !Report.AllowEdit; }
            set { _editButtonHidden = value;RaisePropertyChanged(() => EditButtonHidden); }
        }

        public bool IsReportEditable
        {
            get
            {
                // False while either CurrentUser or Report is still null; otherwise true only when
                // the report author's id equals the current user's id.
                return CurrentUser != null && Report != null && CurrentUser.Id == Report.Author.Id;
            }
        }
        private MvxCommand _editCommand;

        public ICommand EditCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                _editCommand = _editCommand ?? new MvxCommand(DoEditCommand);
                return _editCommand;
            }
        }

        private void DoEditCommand()
        {
            // Report.Template is read here, so the command only works once the report has been
            // loaded.
            ShowViewModel<ReportViewModel>(new { id = ReportId, templateId = Report.Template.Id });
        }
        #endregion

        #region PROPERTY (DeleteButtonHidden)

        public bool _deleteButtonHidden;
        public bool DeleteButtonHidden
        {
            // The getter reads AllowDelete from Report rather than the backing field; the button is
            // hidden while Report is still loading.
            get { return Report == null || !Report.AllowDelete; }
            set { _deleteButtonHidden = value;RaisePropertyChanged(() => DeleteButtonHidden); }
        }

        public bool IsReportDeletable
        {
            get
            {
                // Uses the same author-equals-current-user rule as IsReportEditable.
                return CurrentUser != null && Report != null && CurrentUser.Id == Report.Author.Id;
            }
        }
        #endregion

        #region PROPERTY (ReportId)
        private Guid _reportId;
        public Guid ReportId
        {
            get { return _reportId; }
            set
            {
                // The id is stored before the loads start so that DoLoad reads the new value;
                // Task.Run returns at once and Report is filled in later.
                _reportId = value;
                Task.Run(() =>
                {
                    DoLoad();
                });
                Task.Run(() =>
                {
                    DoLoad();
                });
                RaisePropertyChanged(() => ReportId);
            }
        }
        #endregion

        #region PROPERTY (Report)
        private ReportCompleteDto _report;
        public ReportCompleteDto Report
        {
            get { return _report; }
            set
            {
                _report = value;
                // Categories are set only for templates of type Report, from the first group of
                // type Skill; for other template types Categories keeps its previous value.
                if (Report.Template.Type == TemplateType.Report)
                {
                    Categories = Report.Template.Groups.FirstOrDefault(x => x.Type == ReportFieldGroupType.Skill).Categories;
                }
                RaisePropertyChanged(() => Report);
                // The computed flags such as EditButtonHidden and IsReportDeletable raise no
                // notification of their own, so this refresh is what updates them after a load.
                RaiseAllPropertiesChanged();
            }
        }
        #endregion

        #region PROPERTY (Categories)
        private List<ReportCategoryDto> _categories;
        public List<ReportCategoryDto> Categories
        {
            get
            {
                return _categories;
            }
            set
            {
                _categories = value;
                RaisePropertyChanged(() => Categories);
            }
        }
        #endregion

        #region PROPERTY (SelectedCategoryCommand)

        private MvxCommand<ReportCategoryDto> _selectedCategoryCommand;

        public ICommand SelectedCategoryCommand
        {
            get
            {
                _selectedCategoryCommand = _selectedCategoryCommand ?? new MvxCommand<ReportCategoryDto>(DoSelectedCategoryCommand);
                return _selectedCategoryCommand;
            }
        }

        private void DoSelectedCategoryCommand(ReportCategoryDto category)
        {
            // The category reaches the detail view model through Session under SelectedCategoryKey
            // rather than as a navigation parameter.
            Session.Add(SelectedCategoryKey, category);
            ShowViewModel<ReportSummaryCategoryDetailViewModel>();
        }
        #endregion
        #region PROPERTY (BackCommand)

        private MvxCommand _backCommand;

        public override ICommand BackCommand
        {
            get
            {
                _backCommand = _backCommand ?? new MvxCommand(DoBackCommand);
                return _backCommand;
            }
        }

        private void DoBackCommand()
        {
            if (!string.IsNullOrEmpty(Parent))
            {
                ShowViewModel<HomeViewModel>();
                return;
            }
            // With no Parent the view model closes itself and returns to whatever opened it.
            Close(this);
        }
        #endregion

        #region PROPERTY (DeleteCommand)
        private MvxCommand _deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                _deleteCommand = _deleteCommand ?? new MvxCommand(DoDeleteCommand);
                return _deleteCommand;
            }
        }

        private async void DoDeleteCommand()
        {
            // The confirmation prompt is awaited outside the try block, so only the update and the
            // navigation that follows it are covered by the exception handler.
            var message = TextSource.GetText("msgDeleteConfirm");
            var confirmed =
                await
                    Resolver.CurrentResolver.Resolve<ICalnetroPrompt>()
                        .ConfirmAsync(message,
                            TextSource.GetText("msgConfirm"),
                            TextSource.GetText("msgYes"),
                            TextSource.GetText("msgNo"));
            if (confirmed)
            {
                Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
                try
                {
                    // Deletion is a status change sent through Update; the local Report keeps the
                    // Deleted status even when the result is not valid.
                    Report.Status = (int)ReportStatus.Deleted;
                    var result = await ReportDelegate.Update(Report);
                    if (result.IsValid)
                    {
                        if (!string.IsNullOrEmpty(Parent))
                        {
                            ShowViewModel<HomeViewModel>();
                        }
                        else
                        {
                            // ReportDeletedMessage is published only on the close path, not when
                            // navigating to HomeViewModel.
                            Messenger.Publish(new ReportDeletedMessage(this));
                            Close(this);
                        }
                    }
                    else
                    {
                        // The failure is reported as a warning carried by an activity message with
                        // IsActive true; the publication after the try block then sets IsActive to
                        // false.
                        Messenger.Publish(new BackgroundActivityMessage(this)
                        {
                            IsActive = true,
                            Message = TextSource.GetText("msgDeleteFailed"),
                            MessageType = MessageType.Warning
                        });
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.HandleException(ex, "msgConnectionError", false);
                }
                // Runs after success, after an invalid result and after a caught exception, so the
                // indicator is always switched off once the user has confirmed.
                Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
            }
        }
        #endregion

        #region METHOD

        public void Init(string id, string parent)
        {
            // A null or empty id leaves ReportId at its default and starts no load; a non-empty id
            // that is not a Guid makes Guid.Parse throw a FormatException.
            if (!string.IsNullOrEmpty(id))
            {
                ReportId = Guid.Parse(id);
            }
            Parent = parent;
        }

        /// <summary>
        /// An async void method: the caller cannot await it, and a failed Detail call leaves Report
        /// unchanged while the error goes to ExceptionHandler with the connection-error text.
        /// </summary>
        private async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                Report = await ReportDelegate.Detail(ReportId);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        #endregion
    }
}
