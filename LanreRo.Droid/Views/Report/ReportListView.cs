/*
 * Sets the layout, makes the toolbar the action bar with the localized "msgViewReport" title, and
 * gives the list an adapter that shares the activity's binding context, so the rows bind to the
 * view model.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using LanreRo.Core.ViewModels.Report;
using LanreRo.Droid.Views.Common;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace LanreRo.Droid.Views.Report
{
    /// <summary>
    /// Today's reports; a tap opens the report's summary.
    /// </summary>
    [Activity(Label = "")]
    public class ReportListView : BaseActivity<ReportListViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.report_list_view);
            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            FindViewById<TextView>(Resource.Id.toolbarTitle).Text = ViewModel.TextSource.GetText("msgViewReport");
            // The cast requires the activity's binding context to be an Android binding context.
            FindViewById<MvxListView>(Resource.Id.reportListView).Adapter = new ReportListViewItemAdapter(this, (IMvxAndroidBindingContext)BindingContext);
        }
    }
}
