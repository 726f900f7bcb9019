/*
 * Shows one report category in detail. Init reads a ReportCategoryDto from the session under
 * SelectedCategoryKey, so an earlier screen has to store the chosen category under that key before
 * opening this one.
 */
using LanreRo.Core.Session;
using MvvmCross.Core.ViewModels;
using Calnetro.Core.CommonBusiness;
using MvvmCross.Plugins.Messenger;
using Calnetro.Core.Messages;
using LanreRo.Core.ViewModels.Home;
using LanreRo.Core.ViewModels.Common;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Core.ViewModels.Report
{
    public class ReportSummaryCategoryDetailViewModel : BaseViewModel
    {
        #region Properties

        private ReportCategoryDto _category;

        #endregion

        public void Init()
        {
            // The value is read once per Init; later session changes are not picked up unless Init
            // runs again.
            Category = Session.Get<ReportCategoryDto>(SelectedCategoryKey);
        }

        #region Bonded Properties

        public ReportCategoryDto Category
        {
            get { return _category; }
            set
            {
                _category = value;
                // Notifies bindings after the new category is stored.
                RaisePropertyChanged(() => Category);
            }
        }

        #endregion 
    }
}
