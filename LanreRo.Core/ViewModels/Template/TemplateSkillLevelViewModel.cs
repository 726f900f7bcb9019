/*
 * Steps through a template's skills one at a time and moves to the neighbouring category when the
 * current one runs out. Init restores the template, category and skill from Session entries
 * written by TemplateCategoryViewModel and TemplateSkillViewModel. It takes the category list from
 * the template's Skill group. NextCommand and PreviousCommand find neighbours by Sorder value
 * rather than by list position, and show an alert through the injected prompt when none exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.ViewModels.Common;
using MvvmCross.Core.ViewModels;
using Calnetro.Core.CommonBusiness;
using Calnetro.Core.Messages;
using LanreRo.Core.Report.Contract;

namespace LanreRo.Core.ViewModels.Template
{
	public class TemplateSkillLevelViewModel : BaseViewModel
	{
		private IReportDelegate ReportDelegate { get; set; }
		private ICalnetroPrompt Prompt { get; set; }

        public TemplateSkillLevelViewModel(IReportDelegate reportDelegate, ICalnetroPrompt prompt)
		{
		    ReportDelegate = reportDelegate;
		    Prompt = prompt;
		}

	    private ReportTemplateDto _template;
	    private ReportSkillDto _skill;
	    private ReportCategoryDto _category;
	    private List<ReportCategoryDto> _categories;

	    public void Init()
	    {
            Template = Session.Get<ReportTemplateDto>("TemplateView");
            // First throws if the stored template has no Skill group.
            Categories = Template.Groups.First(x => x.Type == ReportFieldGroupType.Skill).Categories;
            Category = Session.Get<ReportCategoryDto>(SelectedCategoryKey);
            Skill = Session.Get<ReportSkillDto>("SelectedSkill");
	    }


	    public ReportTemplateDto Template
        {
            get { return _template; }
            set { _template = value; }
        }

        public ReportSkillDto Skill
        {
            get { return _skill; }
            set
            {
                _skill = value;
                RaisePropertyChanged(() => Skill);
            }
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

	    public List<ReportCategoryDto> Categories
	    {
	        get { return _categories; }
	        set
	        {
	            _categories = value;
	            RaisePropertyChanged(() => Categories);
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

	    private void DoNextCommand()
	    {
	        // Example: Skill.Sorder 3 looks for a skill with Sorder 4; a gap in the numbering ends
	        // the current category here.
	        var nextSkill = Category.Skills.FirstOrDefault(x => x.Sorder == Skill.Sorder + 1);
	        if (nextSkill != null)
	        {
	            Skill = nextSkill;
	        }
	        else
	        {
	            // With no next skill, the category with the next Sorder is chosen and its first
	            // skill shown; Category.Skills.First throws if that category has no skills.
	            var nextCategory = Categories.FirstOrDefault(x => x.Sorder == Category.Sorder + 1);
	            if (nextCategory != null)
	            {
	                Category = nextCategory;
	                Skill = Category.Skills.First();
	            }
	            else
	            {
	                Prompt.Alert("There are no more records");
	            }

	        }
	    }



		private MvxCommand _previousCommand;

		public ICommand PreviousCommand
		{
			get
			{
				_previousCommand = _previousCommand ?? new MvxCommand(DoPreviousCommand);
				return _previousCommand;
			}
		}

	    private void DoPreviousCommand()
	    {
	        var prevSorder = Skill.Sorder - 1;
	        // Sorder values are treated as starting at 1: Skill.Sorder 1 gives 0, which moves to
	        // the previous category instead.
	        if (prevSorder > 0)
	        {
	            // Last with a predicate throws if no skill has that Sorder, unlike the
	            // FirstOrDefault used in DoNextCommand.
	            Skill = Category.Skills.Last(x => x.Sorder == prevSorder);
	        }
	        else
	        {
	            var prevCategorySorder = Category.Sorder - 1;
	            if (prevCategorySorder > 0)
	            {
	                // Example: Category.Sorder 2 moves to the category with Sorder 1 and shows its
	                // last skill in list order; Category.Sorder 1 raises the alert instead.
	                Category = Categories.Last(x => x.Sorder == prevCategorySorder);
	                Skill = Category.Skills.Last();
	            }
	            else
	            {
	                Prompt.Alert("There are no previous records");
	            }
	        }
	    }
	}
}
