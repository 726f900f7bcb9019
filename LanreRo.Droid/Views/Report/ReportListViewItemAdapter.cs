using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Views.Report
{
    /// <summary>
    /// Lists completed reports and hides the status and number fields for skill-level templates.
    /// </summary>
    public class ReportListViewItemAdapter : MvxAdapter<ReportCompleteDto>
    {
        private readonly Activity _activity;
        public ReportListViewItemAdapter(Activity activity, IMvxAndroidBindingContext bindingContext)
        : base(activity, bindingContext)
        {
            _activity = activity;
        }

        protected override View GetBindableView(View convertView, object dataContext, int templateId)
        {
            // The base call inflates or reuses the row and binds it to dataContext before the
            // visibility is changed here.
            var view = base.GetBindableView(convertView, dataContext, templateId);

            var reportDto = dataContext as ReportCompleteDto;
            var statusTxt = view.FindViewById<TextView>(Resource.Id.txtStatus);
            var numberTxt = view.FindViewById<TextView>(Resource.Id.txtNumber);

            // Template must not be null for a non-null report, or this throws. Rows of other
            // reports show both views again, since a recycled row may come from a skill-level report.
            if (reportDto != null && reportDto.Template.Type == TemplateType.SkillLevel)
            {
                statusTxt.Visibility =  ViewStates.Gone;
                numberTxt.Visibility = ViewStates.Gone;
            }
            else
            {
                statusTxt.Visibility = ViewStates.Visible;
                numberTxt.Visibility = ViewStates.Visible;
            }

            return view;
        }
    }
}
