/*
 * Shows the skills of the chosen category and passes a selected skill on to the skill-level
 * screen. Init must run after TemplateCategoryViewModel has stored the category, since it reads
 * that category from Session. Selecting a skill stores it under "SelectedSkill" before navigating,
 * because TemplateSkillLevelViewModel.Init reads that entry.
 */
using System.Collections.Generic;
using System.Windows.Input;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.ViewModels.Common;
using MvvmCross.Core.ViewModels;
using Calnetro.Core.ExceptionHandling;
using Calnetro.Core.Messages;
using LanreRo.Core.Report.Contract;
using Calnetro.Core.CommonBusiness;

namespace LanreRo.Core.ViewModels.Template
{
	/// <summary>
	/// Lists the skills of the category stored in Session under SelectedCategoryKey.
	/// </summary>
	public class TemplateSkillViewModel : BaseViewModel
	{
		private IReportDelegate ReportDelegate { get; set; }


        public TemplateSkillViewModel(IReportDelegate reportDelegate, ICalnetroPrompt prompt)
		{
		    ReportDelegate = reportDelegate;
		}


	    private List<ReportSkillDto> _skills;
	    private ReportCategoryDto _category;

	    public void Init()
	    {
	        Category = Session.Get<ReportCategoryDto>(SelectedCategoryKey);
            // Skills refers to the category's own list object, not a copy.
            Skills = Category.Skills;
	    }


	    public List<ReportSkillDto> Skills
	    {
	        get { return _skills; }
	        // Unlike Category, the Skills setter raises no property-changed notification.
	        set { _skills = value; }
	    }

	    public ReportCategoryDto Category
	    {
	        get { return _category; }
	        set
	        {
	            _category = value;
	            RaisePropertyChanged(() => Category);
	        }
	    }

	    private MvxCommand<ReportSkillDto> _skillSelectedCommand;

		public ICommand SkillSelectedCommand
		{
			get
			{
				_skillSelectedCommand = _skillSelectedCommand ?? new MvxCommand<ReportSkillDto> (DoSkillSelectedCommand);
				return _skillSelectedCommand;
			}
		}

	    private void DoSkillSelectedCommand(ReportSkillDto skill)
	    {
	        Session.Add("SelectedSkill", skill);
	        ShowViewModel<TemplateSkillLevelViewModel>();
	    }
	}
}
