/*
 * Lets a report template and one of its skill categories be chosen. LoadTemplateCommand fetches
 * the current user's templates, and assigning Templates then selects one. Setting SelectedTemplate
 * stores it in Session under "TemplateView" and exposes the categories of its Skill group.
 * Choosing a category stores it under SelectedCategoryKey and then navigates to
 * TemplateSkillViewModel. The Session entries must be written before the later screens' Init
 * methods read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.ViewModels.Common;
using MvvmCross.Core.ViewModels;
using Calnetro.Core.ExceptionHandling;
using Calnetro.Core.Messages;
using LanreRo.Core.Report.Contract;

namespace LanreRo.Core.ViewModels.Template
{
	public class TemplateCategoryViewModel : BaseViewModel
	{
	    private ReportTemplateDto _selectedTemplate;
	    private ReportTemplateDto _template;
	    private ReportFieldGroupDto _skillGroup;
	    private List<ReportCategoryDto> _categories;

	    private IReportDelegate ReportDelegate { get; set; }
		private List<ReportTemplateDto> _templates = new List<ReportTemplateDto>();

	    public List<ReportTemplateDto> Templates
	    {
	        get { return _templates; }
	        set
	        {
	            _templates = value;
	            RaisePropertyChanged(() => Templates);
	            // A template left in Session by an earlier selection takes priority over the first
	            // one in the list.
	            var sessionTemplate = Session.Get<ReportTemplateDto>("TemplateView");
	            if (sessionTemplate == null)
	            {
	                // First throws on an empty list; when this runs inside DoLoadTemplate, that
	                // exception reaches its handler.
	                SelectedTemplate = _templates.First();
	            }
                else
	            {
	                // Example: the stored template has Id 5 and the loaded list contains Id 5, so
	                // the loaded object is chosen; if no Id matches, the stored object itself is
	                // reselected.
	                SelectedTemplate = _templates.FirstOrDefault(x => x.Id == sessionTemplate.Id) ?? sessionTemplate;
	            }
	        }
	    }

		public ReportTemplateDto SelectedTemplate
	    {
	        get { return _selectedTemplate; }
	        set
	        {
	            _selectedTemplate = value;
	            Session.Add("TemplateView", _selectedTemplate);
	            // First throws if the template has no group of type Skill.
	            SkillGroup =
	                _selectedTemplate.Groups.First(x => x.Type == ReportFieldGroupType.Skill);
	            Categories = SkillGroup.Categories;
	            RaisePropertyChanged(() => SelectedTemplate);
	            RaisePropertyChanged(() => Categories);
	        }
	    }

	    public ReportTemplateDto Template
	    {
	        get { return _template; }
	        // Template and SkillGroup set their fields without raising property-changed.
	        set { _template = value;}
	    }

	    public ReportFieldGroupDto SkillGroup
	    {
	        get { return _skillGroup; }
	        set { _skillGroup = value; }
	    }

	    public List<ReportCategoryDto> Categories
	    {
	        get { return _categories; }
	        set
	        {
	            _categories = value;
	            RaisePropertyChanged(() => Categories);
	        }
	    }

	    public TemplateCategoryViewModel(IReportDelegate reportDelegate)
	    {
	        ReportDelegate = reportDelegate;
	    }

	    public void Init()
	    {

	    }

	    private MvxCommand<ReportCategoryDto> _categorySelectedCommand;

	    public ICommand CategorySelectedCommand
		{
			get
			{
				_categorySelectedCommand = _categorySelectedCommand ?? new MvxCommand<ReportCategoryDto> (DoCategorySelectedCommand);
				return _categorySelectedCommand;
			}
		}

	    /// <summary>
	    /// The category goes into Session before navigation because TemplateSkillViewModel.Init
	    /// reads SelectedCategoryKey.
	    /// </summary>
	    private void DoCategorySelectedCommand(ReportCategoryDto category)
	    {
	        Session.Add(SelectedCategoryKey, category);
	        ShowViewModel<TemplateSkillViewModel>();
	    }

	    private MvxCommand _loadTemplateCommand;

		public ICommand LoadTemplateCommand
		{
			get
			{
				_loadTemplateCommand = _loadTemplateCommand ?? new MvxCommand(DoLoadTemplate);
				return _loadTemplateCommand;
			}
		}

	    /// <summary>
	    /// Exceptions from GetTemplates and from the Templates setter chain are both caught here
	    /// and reported with the "msgConnectionError" key. The activity-off message is published on
	    /// either path.
	    /// </summary>
	    public async void DoLoadTemplate()
	    {
	        Messenger.Publish(new BackgroundActivityMessage(this) {IsActive = true});
            try
            {
                Templates = (await ReportDelegate.GetTemplates(CurrentUser)).Templates;
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
	}
}
