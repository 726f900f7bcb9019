/*
 * Lets the user fill in a report one field group at a time. Groups other than Skill show their
 * fields in a RecyclerView whose adapter uses the activity's binding context. Skill groups swap
 * that area for a scroll view that holds a single RadioListControl, which is reused. Property
 * changes for CurrentGroup, Skill and ChangedFields switch panels, rebuild the skill control or
 * refresh single rows. OnPause stores the report under "report" when SaveReportLocally is set;
 * OnResume restores and deletes it, and otherwise runs LoadReport on the first resume only.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using LanreRo.Core.ViewModels.Report;

using Xamarin.Controls;
using LanreRo.Droid.Controls;
using LanreRo.Droid.Views.Common;
using MvvmCross.Binding.BindingContext;

using MvvmCross.Platform.WeakSubscription;
using System.ComponentModel;
using LanreRo.Core.Report.Contract.Dto;
using Android.Support.V4.App;
using Android.Runtime;
using System.Runtime;
using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Android.Content.Res;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Support.V4.View;
using Java.Lang;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Droid;
using LanreRo.Droid.Converters;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Support.V4.Widget;
using MvvmCross.Platform.Platform;
using LanreRo.Core.ViewModels.Common;
using MvvmCross.Localization;
using LanreRo.Droid.Utilities;
using Calnetro.Core.Core;
using Calnetro.Core.CommonBusiness.Dao.Contract;

namespace LanreRo.Droid.Views.Report
{
    /// <summary>
    /// Also serves as the callback for a date picker dialog through IOnDateSetListener.
    /// </summary>
    [Activity(Label = "")]
    public class ReportView : BaseActivity<ReportViewModel>, DatePickerDialog.IOnDateSetListener
    {
        LinearLayout _llGroup;
        LinearLayout _llSkill;
        ScrollView _svSkill;
        MvxRecyclerView _recyclerView;
        private Android.Support.V7.Widget.Toolbar toolbar;
        private TextView toolbarTitle;
        TextView _txtGroupName;
        Button _btnContinue;
        EditText dateText;
        private MvxNotifyPropertyChangedEventSubscription token;
        private DatePickerDialogFragment dialog;
        /// <summary>
        /// Cleared on the first resume or when a stored report is restored, so LoadReport runs at
        /// most once.
        /// </summary>
        private bool _isFirstLoad = true;
        /// <summary>
        /// Resolved from the resolver on each access instead of being cached.
        /// </summary>
        public ISysInfoDao SysInfo => Resolver.CurrentResolver.Resolve<ISysInfoDao>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.report_view);

            var llParams = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.WrapContent
                );
            _btnContinue = FindViewById<Button>(Resource.Id.btnContinue);
            _llGroup = FindViewById<LinearLayout>(Resource.Id.llGroup);
            _llSkill = FindViewById<LinearLayout>(Resource.Id.llSkill);
            _svSkill = FindViewById<ScrollView>(Resource.Id.svSkill);
            _txtGroupName = FindViewById<TextView>(Resource.Id.txtGroupName);
            _txtGroupName.Visibility = ViewStates.Gone;

            _recyclerView = FindViewById<MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView>(Resource.Id.recyclerView);

            var boxLayoutParams = new LinearLayout.LayoutParams(
               LinearLayout.LayoutParams.MatchParent,
               LinearLayout.LayoutParams.WrapContent
               );
            boxLayoutParams.SetMargins(0, 0, 0, 0);

            _recyclerView.HasFixedSize = true;
            var mLayoutManager = new Android.Support.V7.Widget.LinearLayoutManager(this);
            mLayoutManager.Orientation = OrientationHelper.Vertical;

            _recyclerView.SetLayoutManager(mLayoutManager);
            _recyclerView.SetItemAnimator(new Android.Support.V7.Widget.DefaultItemAnimator());
            // The adapter gets this activity's binding context so its rows are bound through
            // MvvmCross.
            _recyclerView.Adapter = new ReportFieldRecyclerViewAdapter(this.BindingContext as IMvxAndroidBindingContext);

            toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);

    
            SetSupportActionBar(toolbar);

            // Builds the skill control only if the view model already holds a Skill group and its
            // Skill; otherwise the property-change handler builds it later.
            BuildSkillView();

            InitializeBindings();
            token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }


        private void InitializeBindings()
        {
            var set = this.CreateBindingSet<ReportView, ReportViewModel>();

            set.Bind(_btnContinue).For(b => b.Text).To(vm => vm.NextButtonTitle);
           
            // Without For, the binding targets the button's default click binding, so a tap runs
            // NextCommand.
            set.Bind(_btnContinue).To(vm => vm.NextCommand);

            set.Bind(toolbarTitle).For(b => b.Text).To(vm => vm.PageTitle);

            set.Apply();
        }


        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // On a group change the matching panel is shown, and the group header is shown only
            // when the group has a name.
            if (e.PropertyName == "CurrentGroup")
            {
                if (ViewModel.CurrentGroup == null)
                    return;

                var llParams = new LinearLayout.LayoutParams(
                    LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent
                    );
                llParams.BottomMargin = Utilities.Helper.IsTabletDevice() ? 20 : 10;
                llParams.TopMargin = Utilities.Helper.IsTabletDevice() ? 20 : 10;

                _txtGroupName.Visibility = !string.IsNullOrEmpty(ViewModel.CurrentGroup.Name) ?  ViewStates.Visible : ViewStates.Gone;
        

                if (ViewModel.CurrentGroup.Type == ReportFieldGroupType.Skill)
                {
                    _llGroup.Visibility = ViewStates.Gone;
                    _svSkill.Visibility = ViewStates.Visible;
                    BuildSkillView();
                }
                else
                {
                    _svSkill.Visibility = ViewStates.Gone;
                    _llGroup.Visibility = ViewStates.Visible;

                    // The list returns to the top for each new group, but only when the group has
                    // fields.
                    if(ViewModel.CurrentGroup.Fields.Count > 0)
                     _recyclerView.ScrollToPosition(0);
          
                }
            }
            else if(e.PropertyName == "Skill")
            {
                if (ViewModel.Skill == null)
                    return;

                BuildSkillView();


                // The scroll is queued on the view, so it runs after the rebuilt skill content has
                // been handled, and the new skill starts at the top.
                _svSkill.Post(() => {
                    _svSkill.FullScroll(FocusSearchDirection.Up);
                });

   
            }
            else if(e.PropertyName == "ChangedFields")
            {
                // Only rows of changed fields are refreshed, each at the position of that field in
                // ViewModel.Fields.
                var adapter = (MvxRecyclerAdapter)_recyclerView.Adapter;
                foreach (var field in ViewModel.ChangedFields)
                {
                    int index = ViewModel.Fields.IndexOf(field);
                    adapter.NotifyItemChanged(index);
                }
            }
        }

        public void OnDateSet(Android.Widget.DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
           // Android passes a zero-based month, so 2 becomes 3 (March) before the date is
           // formatted as dd/MM/yyyy.
           var date = new DateTime(year, (monthOfYear + 1), dayOfMonth);
            dateText.Text = date.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Created once and added to _llSkill on the first Skill build; later builds only replace
        /// its Skill.
        /// </summary>
        private RadioListControl _skillControl;
        private void BuildSkillView()
        {
            if (ViewModel.CurrentGroup == null || ViewModel.CurrentGroup.Type != ReportFieldGroupType.Skill)
                return;

            if (ViewModel.Skill == null)
                return;

            Android.Views.InputMethods.InputMethodManager inputManager = (Android.Views.InputMethods.InputMethodManager)
              GetSystemService(Context.InputMethodService);

            // Hides any keyboard left open by text fields before the radio list shows.
            inputManager.HideSoftInputFromWindow(_llSkill.WindowToken, 0);

            if (_skillControl == null)
            {
                _skillControl = new RadioListControl(this);
                _llSkill.AddView(_skillControl);
            }

            _skillControl.Skill = ViewModel.Skill;

        }

        public override void OnBackPressed()
        {
            base.ViewModel.BackCommand.Execute(null);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // A report saved by OnPause takes priority over loading, and it is deleted once
            // applied so it is used only once.
            var report = SysInfo.Find<ReportCompleteDto>("report");

            if(report != null)
            {
                ViewModel.Report = report;
                _isFirstLoad = false;
                SysInfo.Delete("report");
            }
           

            if (_isFirstLoad)
            {
               _isFirstLoad = false;
              ViewModel.LoadReport.Execute(null);
            }
            

        }
        protected override void OnPause()
        {
            base.OnPause();

         
            // The report is saved only when it exists and the view model asks for local saving.
            if (ViewModel.Report != null)
            {
                if (ViewModel.SaveReportLocally)
                    SysInfo.Save("report", ViewModel.Report);
            }
               

        }


    }

}
