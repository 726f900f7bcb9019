/*
 * Drives a step-by-step report form: it loads a report with its template, walks the user through
 * the template's field groups, and inside skill groups walks through every skill of every
 * category, validating each step before it submits. CurrentGroup, Category and Skill hold the
 * position, and setting CurrentGroup re-evaluates field visibility and mandatory flags and
 * refreshes the button and page titles. Setting Report cascades into Template and then into the
 * first Before group. DoLoad reads ReportId and SelectedTemplateId, which Init sets. Messenger
 * subscriptions re-evaluate dependent fields when a value changes and open a full-screen image
 * when one is clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

using Calnetro.Core.Messages;
using Calnetro.Core.ExceptionHandling;
using Calnetro.Core.CommonBusiness.Dao.Contract;
using Calnetro.Core.CommonBusiness;
using Calnetro.Core.CommonBusiness.Contract;
using Calnetro.Core.Core.Dao;


using LanreRo.Core.Messages;
using LanreRo.Core.ViewModels.Common;
using LanreRo.Core.Report.Contract;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.Report.Helper;
using LanreRo.Core.Security.Contract.Dto;

using Newtonsoft.Json;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

using Plugin.Geolocator;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace LanreRo.Core.ViewModels.Report
{
	public class ReportViewModel : BaseViewModel
	{
		private IReportDelegate ReportDelegate { get; set;}
		private ICalnetroPrompt Prompt { get; set; }

		/// <summary>
		/// Starts true. DoBackCommand and a successful submit clear it.
		/// </summary>
		private bool _saveReportLocally = true;
		private bool _fieldEntered = true;

		public ReportViewModel(IReportDelegate reportDelegate, ICalnetroPrompt prompt)
		{
			ReportDelegate = reportDelegate;
			Prompt = prompt;


			// The token is kept because DisposeImpl must dispose it to end the subscription.
			_fieldValueToken = Messenger.Subscribe<FieldValueChangedMessage>((message) =>
			{
				if(message.Field == null)
				{
					return;
				}

				// Collects the fields whose constraints depend on the changed field. For example,
				// if field B has a constraint with DependentOnId equal to A.Id, a change in A
				// yields B's id. Distinct keeps B once when several of its constraints point at A.
				// Only fields in the current Fields list are matched.
				var dependentFieldIds = Fields.SelectMany(x => x.Constraints).Where(x => x.DependentOnId == message.Field.Id).Select(x => x.ReportField).Distinct().ToList();
				var dependentFields = Fields.Where(x => dependentFieldIds.Contains(x.Id)).ToList();

				foreach(var field in dependentFields)
				{
					// All template fields are passed in, so a constraint can refer to a field in
					// another group.
					field.IsVisible = ConstraintEvaluator.EvaluateVisiblity(field, Template.Groups.SelectMany(x => x.Fields));

					field.IsMandatory = ConstraintEvaluator.EvaluateMandatory(field, Template.Groups.SelectMany(x => x.Fields));
				}

				// Publishes only the re-evaluated subset, so a view can refresh just those fields.
				this.ChangedFields = dependentFields;

			});

			_imageClickedToken = Messenger.Subscribe<ImageClickedMessage>((message) =>
			{
				if (message.Media == null)
				{
					return;
				}
				// The URL is stored first because DoFullScreenCommand passes ImageUrl to the image
				// view.
				ImageUrl = message.Media.Url;

				DoFullScreenCommand ();
			});

		}

		public override void DisposeImpl()
		{
			base.DisposeImpl();
			this._fieldValueToken.Dispose();
			this._imageClickedToken.Dispose();
		}


		private MvxSubscriptionToken _fieldValueToken;
		private MvxSubscriptionToken _imageClickedToken;

		/// <summary>
		/// A null or empty id marks a new report as Guid.Empty. Any other value goes through
		/// Guid.Parse, which throws FormatException if the text is malformed.
		/// </summary>
		public void Init(string id, Guid templateId)
		{
			this.SelectedTemplateId = templateId;

			if(string.IsNullOrEmpty(id))
			{
				this.ReportId = Guid.Empty;
			}
			else
			{
				this.ReportId = Guid.Parse(id);
			}

		}

		public bool SaveReportLocally
		{
			get
			{
				return _saveReportLocally;
			}
			set
			{
				_saveReportLocally = value;

				RaisePropertyChanged (() => SaveReportLocally);
			}
		}



		private Guid _reportId;
		public Guid ReportId
		{
			get
			{
				return _reportId;
			}
			set
			{
				_reportId = value;
				RaisePropertyChanged(() => ReportId);
			}
		}

		private ReportCompleteDto _report;
		public ReportCompleteDto Report
		{ 
			get 
			{
				return _report;
			}
			set
			{
				_report = value;
				// Assigning Template selects the first Before group in turn, so a null report or
				// template throws here.
				Template = _report.Template;
				RaisePropertyChanged(() => Report);	
			}
				
		}

		private ReportTemplateDto _template;
		public ReportTemplateDto Template
		{ 
			get 
			{				
				return _template;
			}
			set
			{
				_template = value;
				// First throws InvalidOperationException if the template has no Before group, so
				// every template needs at least one.
				CurrentGroup = _template.Groups.First(x => x.Type == ReportFieldGroupType.Before);
				RaisePropertyChanged(() => Template);	
			}
		}

		private Guid _selectedTemplateId;
		public Guid SelectedTemplateId
		{ 
			get 
			{				
				return _selectedTemplateId;
			}
			set
			{
				_selectedTemplateId = value;
				RaisePropertyChanged(() => SelectedTemplateId);	
			}
		}

		private ReportFieldGroupDto _currentGroup;
		public ReportFieldGroupDto CurrentGroup
		{
			get
			{
				return _currentGroup;
			}
			set
			{
				_currentGroup = value;
				// HasNextGroup reads the group that was just assigned, so the title shows submit
				// on the last group.
				NextButtonTitle = HasNextGroup ? TextSource.GetText("msgContinue").ToUpper() : TextSource.GetText("msgSubmit").ToUpper();
				RaisePropertyChanged(() => CurrentGroup);
				if (_currentGroup.Type == ReportFieldGroupType.Skill)
				{
					// A skill group always starts at its first category's first skill. An empty
					// category or skill list throws.
					Category = _currentGroup.Categories.First();
					Skill = Category.Skills.First();
				}
				else
				{
					var list = CurrentGroup.Fields;

					foreach(var field in list)
					{
						field.IsVisible = ConstraintEvaluator.EvaluateVisiblity(field, Template.Groups.SelectMany(x => x.Fields));

						field.IsMandatory = ConstraintEvaluator.EvaluateMandatory(field, Template.Groups.SelectMany(x => x.Fields));
					}

					// Fields is the same list instance as CurrentGroup.Fields, so validation in
					// DoNextCommand sees the flags set above.
					Fields = list;
				
				}
				RaisePropertyChanged(() => PageTitle);
			}
		}



		private ReportSkillDto _skill;
		public ReportSkillDto Skill 
		{ 
			get 
			{
				return _skill;
			}
			set
			{
				_skill = value;
				RaisePropertyChanged(() => Skill);
			}
		}
		private ReportCategoryDto _category;
		public ReportCategoryDto Category 
		{ 
			get 
			{				
				return _category;
			}
			set
			{
				_category = value;
				RaisePropertyChanged(() => Category);
				RaisePropertyChanged(() => PageTitle);
			}
		}

		private List<ReportFieldDto> _fields;
		public List<ReportFieldDto> Fields 
		{ 
			get 
			{				
				return _fields;
			}
			set
			{
				_fields = value;
				RaisePropertyChanged(() => Fields);
			}
		}

		private List<ReportFieldDto> _changedfields;
		public List<ReportFieldDto> ChangedFields
		{ 
			get 
			{				
				return _changedfields;
			}
			set
			{
				_changedfields = value;
				RaisePropertyChanged(() => ChangedFields);
			}
		}

		private ReportFieldDto _emptyField;
		public ReportFieldDto EmptyField 
		{ 
			get 
			{				
				return _emptyField;
			}
			set
			{
				_emptyField = value;
				RaisePropertyChanged(() => EmptyField);
			}
		}

		/// <summary>
		/// First looks for a group of the same type with the next Sorder, then for Sorder 1 of the
		/// next type. Example: with Before groups 1 and 2, Before 2 has no Before 3, so the check
		/// moves to type Before + 1. This relies on the group type enum's numeric order and on
		/// Sorder being contiguous from 1.
		/// </summary>
		public bool HasNextGroup
		{
			get
			{
				if(CurrentGroup == null)
				{
					return false;
				}

				var nextSOrder = CurrentGroup.Sorder + 1;
				var nextGroup = Template.Groups.FirstOrDefault(x => x.Type == CurrentGroup.Type && x.Sorder == nextSOrder);
				if(nextGroup != null)
				{
					return true;
				}

				var nextGroupType = CurrentGroup.Type + 1;
				return Template.Groups.Any(x => x.Type == nextGroupType && x.Sorder == 1);
			}
		}


		private string _nextButtonTitle;
		public string NextButtonTitle
		{ 
			get 
			{				
				return _nextButtonTitle;
			}
			set
			{
				_nextButtonTitle = value;
				RaisePropertyChanged (() => NextButtonTitle);
			}
		}

		public string PageTitle
		{
			get
			{
				if(CurrentGroup == null)
				{
					return "";
				}

				if(CurrentGroup.Type != ReportFieldGroupType.Skill)
				{
					return TextSource.GetText("pgr_title");
				}
				// Skill groups take their title from the current category, so the Category setter
				// raises PageTitle as well.
				return Category.Name;
			}
		}

		private MvxCommand _backCommand;
		public override ICommand BackCommand
		{
			get
			{
				_backCommand = _backCommand ?? new MvxCommand(DoBackCommand);
				return _backCommand;
			}
		}

		/// <summary>
		/// Steps backward through the same hierarchy DoNextCommand walks forward. Sorders are
		/// treated as 1-based, so a previous Sorder of 0 means the start of that level. At the
		/// first Before group, or when no group is set, the stored "report" entry is deleted and
		/// the view closes.
		/// </summary>
		private void DoBackCommand()
		{
			// Cleared before any branch so leaving this view, even by closing, does not flag the
			// report for local saving.
			SaveReportLocally = false;

			if (CurrentGroup == null)
			{
				if (SysInfo.Find<ReportCompleteDto> ("report") != null)
				{
					SysInfo.Delete ("report");
				}
				Close (this);
				return;
			}

			if (CurrentGroup.Type == ReportFieldGroupType.Skill)
			{
				var prevSorder = Skill.Sorder - 1;

				if(prevSorder != 0)
				{
					// Last with a predicate throws if no skill has that Sorder.
					Skill = Category.Skills.Last(x => x.Sorder == prevSorder);
				}
				else
				{
					var catPrevSorder = Category.Sorder - 1;

					if(catPrevSorder != 0)
					{
						Category = CurrentGroup.Categories.Last(x => x.Sorder == catPrevSorder);
						Skill = Category.Skills.Last();
					}
					else
					{
						CurrentGroup = Report.Template.Groups.Last(x => x.Type == ReportFieldGroupType.Before);
					}
				}
				
			}
			else
			{
				if(CurrentGroup.Type == ReportFieldGroupType.Before)
				{
					var prevGroupSorder = CurrentGroup.Sorder - 1;
					if(prevGroupSorder == 0)
					{
						if (SysInfo.Find<ReportCompleteDto> ("report") != null)
						{
							SysInfo.Delete ("report");
						}
						
						Close (this);
						return;
					}
					else
					{
						CurrentGroup = Report.Template.Groups.First(x => x.Type == ReportFieldGroupType.Before && x.Sorder == prevGroupSorder);
					}
				}
				else
				{
					var prevGroupSorder = CurrentGroup.Sorder - 1;
					if(prevGroupSorder == 0)
					{
						// Setting CurrentGroup to a skill group resets Category and Skill to the
						// first ones, so the next two lines move them to the last ones.
						CurrentGroup = Report.Template.Groups.Last(x => x.Type == ReportFieldGroupType.Skill);
						Category = CurrentGroup.Categories.Last();
						Skill = Category.Skills.Last();
					}
					else
					{
						CurrentGroup = Report.Template.Groups.First(x => x.Type == ReportFieldGroupType.After && x.Sorder == prevGroupSorder);
					}
				}
			}
		}


		private MvxCommand _nextCommand;
		public ICommand NextCommand
		{
			get
			{
				_nextCommand = _nextCommand ?? new MvxCommand(DoNextCommand);
				return _nextCommand;
			}
		}

		private bool _radioSelected = false;
		public bool RadioSelected
		{ 
			get 
			{				
				return _radioSelected;
			}
			set
			{
				_radioSelected = value;
				RaisePropertyChanged(() => RadioSelected);
			}
		}

		public bool FieldEntered
		{ 
			get 
			{				
				return _fieldEntered;
			}
			set
			{
				_fieldEntered = value;
				RaisePropertyChanged(() => FieldEntered);
			}
		}

		private void DoNextCommand()
		{
			// Both flags are reset on each press so an earlier failed validation does not carry
			// over.
			RadioSelected = false;
			FieldEntered = true;

			if (CurrentGroup.Type == ReportFieldGroupType.Skill)
			{
				// At least one skill level must be selected before the user can move on.
				foreach(var skillLevel in Skill.SkillLevels)
				{
					if(skillLevel.Selected)
					{
						RadioSelected = true;
						break;
					}
				}

				if(!RadioSelected)
				{
					Prompt.Alert(TextSource.GetText("msgSelectOption"), null, TextSource.GetText("msgValidationError"), "OK");

					return;
				}

				// Moves to the next skill, then to the next category's first skill. Only when both
				// run out does control fall through to group-level validation and navigation.
				var nextSkill = Category.Skills.FirstOrDefault(x => x.Sorder == Skill.Sorder + 1);
				if(nextSkill != null)
				{
					Skill = nextSkill;
					return;
				}

				var nextCategory = CurrentGroup.Categories.FirstOrDefault(x => x.Sorder == Category.Sorder + 1);
				if(nextCategory != null)
				{
					Category = nextCategory;
					Skill = Category.Skills.First();
					return;
				}
			}

			// On the last group, its fields are validated and the report is submitted.
			if (!HasNextGroup)
			{
				// Stops at the first invalid field. EmptyField keeps it so the alert can name its
				// label.
				foreach (var field in CurrentGroup.Fields)
				{
					if (!field.IsValid)
					{
						EmptyField = field;
						FieldEntered = false;
						break;
					}
				}

				if (!FieldEntered)
				{
					Prompt.Alert(EmptyField.Label + " " + TextSource.GetText("msgCannotBeEmpty"), null, TextSource.GetText("msgValidationError"), "OK");

					return;
				}

				// Task.Run starts DoSubmit off the calling thread. DoSubmit catches its own
				// exceptions because it is async void.
				Task.Run(() => DoSubmit());
			}
			else
			{
				foreach (var field in CurrentGroup.Fields)
				{
					if (!field.IsValid)
					{
						EmptyField = field;
						FieldEntered = false;
						break;
					}
				}

				if (!FieldEntered)
				{
					Prompt.Alert(EmptyField.Label + " " + TextSource.GetText("msgCannotBeEmpty"), null, TextSource.GetText("msgValidationError"), "OK");
					
					return;
				}
					

				// Repeats the lookup HasNextGroup uses: the same type with the next Sorder,
				// otherwise Sorder 1 of the next type.
				var nextSOrder = _currentGroup.Sorder + 1;
				var nextGroup = Template.Groups.FirstOrDefault(x => x.Type == CurrentGroup.Type && x.Sorder == nextSOrder);
				if(nextGroup != null)
				{
					CurrentGroup = nextGroup;
					return;
				}


				var nextGroupType = CurrentGroup.Type + 1;
				nextGroup = Template.Groups.FirstOrDefault(x => x.Type == nextGroupType && x.Sorder == 1);
				if(nextGroup != null)
				{
					CurrentGroup = nextGroup;
				}
			}
		}


		private string _imageUrl;
		public string ImageUrl
		{
			get { return this._imageUrl; }
			set { this._imageUrl = value; RaisePropertyChanged(() => ImageUrl); }
		}

		private MvxCommand _fullScreenCommand;
		public ICommand FullScreenCommand
		{
			get { _fullScreenCommand = _fullScreenCommand ?? new MvxCommand(DoFullScreenCommand); return _fullScreenCommand; }
		}
		private void DoFullScreenCommand()
		{
			ShowViewModel<ImageViewModel>(new { url = ImageUrl});
		}



		private MvxCommand _loadReport;
		public ICommand LoadReport
		{
			get { _loadReport = _loadReport ?? new MvxCommand(DoLoad); return _loadReport; }
		}

		/// <summary>
		/// The busy indicator is switched off after both success and failure, because the catch
		/// handles every exception. A report id of Guid.Empty marks a new report: Author is the
		/// current user, and User is the session's selected user for Report-type templates,
		/// otherwise the current user.
		/// </summary>
		private async void DoLoad()
		{
			Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
			try
			{
				var report = await ReportDelegate.Detail(ReportId, SelectedTemplateId);
				if(report != null)
				{
					if(report.Id == Guid.Empty)
					{
						report.Author = CurrentUser;
						report.User = report.Template.Type == TemplateType.Report ? Session.Get<UserDto>(SelectedUserKey) : CurrentUser;
					}
					Report = report;
				}
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e, "msgConnectionError");
			}

			Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
		}

		/// <summary>
		/// Stamps the dates, status and location on Report, then sends it through
		/// ReportDelegate.Update.
		/// </summary>
		private async void DoSubmit()
		{
			Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
			try
			{
				// CreatedDate is set only for new reports. ModifiedDate is set on every submit.
				if(ReportId == Guid.Empty)
				{
					Report.CreatedDate = DateTime.UtcNow;
				}

				Report.ModifiedDate = DateTime.UtcNow;
				Report.Status = (int)ReportStatus.SUBMITTED;

				// A failure to get the location is ignored, so the report is still submitted, just
				// without coordinates.
				try
				{
					var loc = await GetLocation();
					if(loc != null)
					{
						// Rounded to three decimals, for example 51.50735 becomes 51.507, which is
						// about 111 m of latitude.
						Report.Latitude = Math.Round(loc.Latitude,3);
						Report.Longitude = Math.Round(loc.Longitude,3);
					}

				}
				catch(Exception)
				{
				}

				var response = await ReportDelegate.Update(Report);

				if (response.IsValid)
				{
					SaveReportLocally = false;
					// After a successful submit the local copy is deleted so it is not reopened.
					if (SysInfo.Find<ReportCompleteDto> ("report") != null)
					{
						SysInfo.Delete ("report");
					}
					ShowViewModel<ReportSummaryViewModel>(new { id = response.Id, parent = "report"});
				}
				else
				{
					// On an invalid response the stored report is kept and the msgSubmitFailed
					// text is shown through a background activity message.
					Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, Message = TextSource.GetText("msgSubmitFailed"), MessageType = MessageType.Information });
				}

				
			}
			catch (Exception e)
			{
				// This HRESULT means the server name could not be resolved, so the user is told
				// there is no connection to the server.
				if(e.Message.Contains("Exception from HRESULT: 0x80072EE7"))
				{
					ExceptionHandler.HandleException(e, "msgNoConnection");
				}
				else
				{
					ExceptionHandler.HandleException(e, "msgConnectionError");
				}
			}

			// Runs after any outcome, because every exception above is caught.
			Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
		}
	}
}
