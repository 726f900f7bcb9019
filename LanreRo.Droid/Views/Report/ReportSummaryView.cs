/*
 * Shows a read-only summary of a filled report, with its score row, its group headers and its
 * field values laid out around a list that is part of the layout. OnCreate finds the views and
 * hides the edit and delete buttons. It then builds the summary, sizes the list and subscribes to
 * the view model. BuildSummaryView first strips every generated child and keeps only ListView
 * children, so the same method serves both the first build and every rebuild after the view model
 * raises "Report". SetListViewHeightBasedOnChildren runs after each build and sets the list's
 * height to the sum of its rows.
 */
using System;
using Android.App;
using Android.Widget;
using Android.Views;
using Android.OS;

using MvvmCross.Droid.Views;
using MvvmCross.Binding.BindingContext;
using LanreRo.Droid.Views.Common;
using Android.Content;

using Xamarin.Controls;
using Android.Content.Res;
using Android.Support.V7.Widget;
using Java.Lang;
using Android.Graphics;
using Android.Support.V4.View;
using Android.Support.V4.App;
using MvvmCross.Platform.WeakSubscription;
using LanreRo.Core.ViewModels.Report;
using LanreRo.Core.Report.Contract.Dto;
using System.ComponentModel;
using LanreRo.Core.ViewModels.Common;
using LanreRo.Droid.Controls;
using Calnetro.Droid.Controls;

using Android.Runtime;
using System.Runtime;
using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.Core;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform.Converters;

namespace LanreRo.Droid.Views.Report
{
    /// <summary>
    /// Activity bound to ReportSummaryViewModel through BaseActivity, whose ViewModel it reads in
    /// every build step.
    /// </summary>
    [Activity(Label = "")]
    public class ReportSummaryView : BaseActivity<ReportSummaryViewModel>
    {
        /// <summary>
        /// Container that BuildSummaryView clears and refills; only its ListView children persist
        /// between builds.
        /// </summary>
        LinearLayout _llReportSummary;
        private Android.Support.V7.Widget.Toolbar toolbar;
        private TextView toolbarTitle;
        /// <summary>
        /// Holds only the most recently created group header; each non-Skill group with a name
        /// overwrites it.
        /// </summary>
        TextView _txtGroupName;
        MvxListView _reportListView;
        private Button _btnEdit;
        private Button _btnDelete;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.report_summary_view);
            // Must run before the toolbar and button lines below, because those fields stay null
            // until FindViewById fills them.
            GetRefs();
            SetSupportActionBar(toolbar);
            toolbarTitle.Text = ViewModel.TextSource.GetText("pgrs_title");

            _btnDelete.Visibility = ViewStates.Gone;
            _btnEdit.Visibility = ViewStates.Gone;

            // The first build happens here; later builds come from ViewModelPropertyChanged when
            // Report changes.
            BuildSummaryView();
            SetListViewHeightBasedOnChildren(_reportListView);

            // Keeping the token in a field keeps the weak subscription alive as long as the
            // activity holds it.
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
    
        }

        private void GetRefs()
        {
            toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            _llReportSummary = FindViewById<LinearLayout>(Resource.Id.llReportSummary);
            _reportListView = FindViewById<MvxListView>(Resource.Id.reportListView);
            _btnDelete = FindViewById<Button>(Resource.Id.btnDelete);
            _btnEdit = FindViewById<Button>(Resource.Id.btnEdit);
        }

        /// <summary>
        /// Rebuilds the summary inside _llReportSummary. Table groups are appended after the list,
        /// other non-Skill groups are inserted just above it, and Skill groups go to
        /// BuildSummaryTableView.
        /// </summary>
        private void BuildSummaryView()
        {
     
           // The index moves on only when a child is kept, because RemoveViewAt shifts later
           // children down. For example, [score, list, field] removes score at 0, keeps list at 0
           // and moves to 1, then removes field, leaving [list].
           for(int index = 0; index < _llReportSummary.ChildCount; )
            {
                if (!(_llReportSummary.GetChildAt(index) is ListView))
                {
                    _llReportSummary.RemoveViewAt(index);
                }

                else
                {
                    index++;
                }

            }

            // With no report, only the kept list remains, and no score row is added.
            if (ViewModel.Report == null)
                return;

            // CreateScoreLayout inserts its row at index 0, so the score sits above every header
            // and field added after it.
            CreateScoreLayout();

            foreach(var group in ViewModel.Report.Template.Groups)
            {
                if (group.Type != ReportFieldGroupType.Skill)
                {
                    if (!string.IsNullOrEmpty(group.Name))
                    {
                        var txtLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        // Spacing is 20 above and below on tablets and 10 otherwise, matching the
                        // larger text size set below.
                        txtLayoutParams.BottomMargin = Utilities.Helper.IsTabletDevice() ? 20 : 10;
                        txtLayoutParams.TopMargin = Utilities.Helper.IsTabletDevice() ? 20 : 10;

                        _txtGroupName = new TextView(this) { 
                            LayoutParameters = txtLayoutParams,
                            Typeface = Typeface.DefaultBold,
                            Gravity = GravityFlags.Center,
                            Text = group.Name,
                            TextSize = Utilities.Helper.IsTabletDevice() ? 24 : 20
                        };
                        _txtGroupName.SetTextColor(Android.Graphics.Color.Black);

                        // Table group headers are appended at the end, after the list. Headers of
                        // other groups go at the list's current index, which places them directly
                        // above it.
                        if (group.Type == ReportFieldGroupType.Table)
                        {
                            _llReportSummary.AddView(_txtGroupName);
                        }
                        else
                        {
                            // The list's index is looked up again for each insert because every
                            // insert pushes it down. With the score at 0 and the list at 1, a
                            // header goes to 1 and the list moves to 2.
                            var index = _llReportSummary.IndexOfChild(_reportListView);
                            _llReportSummary.AddView(_txtGroupName, index);
                        }
                    }

                    foreach(var field in group.Fields)
                    {
                        // DropDown and Table fields are never shown in the summary.
                        if (field.Type != ReportFieldType.DropDown && field.Type != ReportFieldType.Table)
                        {
                            // A field appears when it has a value, or when it is mandatory even if
                            // empty.
                            if (!string.IsNullOrEmpty(field.Value) || field.Mandatory == true)
                            {
                                if (group.Type == ReportFieldGroupType.Table)
                                {
                                    _llReportSummary.AddView(new ReportSummaryFieldControl(this, field));
                                    _llReportSummary.AddView(ViewHelper.CreateSeperator(this, isHorizontal: true, type: 1));
                                }
                                else
                                {
                                    // The field goes at the list's index and its separator at
                                    // index + 1, so the pair stays in order above the list. Table
                                    // groups use separator type 1, and other groups use type 2.
                                    var index = _llReportSummary.IndexOfChild(_reportListView);
                                    _llReportSummary.AddView(new ReportSummaryFieldControl(this, field), index);
                                    _llReportSummary.AddView(ViewHelper.CreateSeperator(this, isHorizontal: true, type: 2), index + 1);
                                }
                            }

                        }
                    }
                }
                else
                {
                    BuildSummaryTableView();
                }
                
            }
            
        }

        private void BuildSummaryTableView()
        {
        }

        /// <summary>
        /// Totals that CreateScoreLayout sums over ViewModel.Categories.
        /// </summary>
        private float maxScore = 0;
        private float score = 0;
        private double percentage = 0;

        /// <summary>
        /// Builds a centred horizontal row of the score label, Report.PercentText in green and
        /// Report.ScoreText in black. It adds nothing when Categories is null.
        /// </summary>
        private void CreateScoreLayout()
        {


            if (ViewModel.Categories == null)
                return;

            foreach (var cat in ViewModel.Categories)
            {
                maxScore += cat.MaxScore;
                score += cat.Score;
            }

           
            // For example, a score of 7 out of 9 gives 77.777…, which rounds to 77.78.
            percentage = ((double)score / maxScore) * 100;
            percentage = System.Math.Round(percentage, 2);

            LinearLayout llScore = new LinearLayout(this);

            llScore.Orientation = Android.Widget.Orientation.Horizontal;
            llScore.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            llScore.SetGravity(GravityFlags.CenterHorizontal);
            llScore.SetPadding(0, 40, 0, 40);

            var lblScore = new TextView(this);
            lblScore.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            lblScore.Text = ViewModel.TextSource.GetText("msgScore");
            lblScore.TextSize = Utilities.Helper.IsTabletDevice() ? 30 : 20;
            lblScore.SetTextColor(Resources.GetColor(Resource.Color.cosmos));

            lblScore.Typeface = Typeface.DefaultBold;

            var txtMaxScore = new TextView(this);
            txtMaxScore.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // Report is non-null here because BuildSummaryView returns before calling this method
            // when Report is null.
            txtMaxScore.Text = ViewModel.Report.PercentText;
            txtMaxScore.TextSize = Utilities.Helper.IsTabletDevice() ? 30 : 20;
            txtMaxScore.SetPadding(30, 0, 30, 0);
            txtMaxScore.SetTextColor(Android.Graphics.Color.Rgb(15, 152, 88));

            var txtScore = new TextView(this);
            txtScore.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            txtScore.Text = ViewModel.Report.ScoreText;
            txtScore.TextSize = Utilities.Helper.IsTabletDevice() ? 30 : 20;
            txtScore.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
           

            llScore.AddView(lblScore);
            llScore.AddView(txtMaxScore);
            llScore.AddView(txtScore);


            _llReportSummary.AddView(llScore, 0);

        }

        private MvxNotifyPropertyChangedEventSubscription _token;
        private TextView _lblCategory;
        private TextView _lblSkillGap;
        private TextView _lblMaxScore;
        private TextView _lblScore;
        private LinearLayout.LayoutParams labelParams;

        /// <summary>
        /// Only a "Report" change triggers a rebuild. The rebuild removes the previous generated
        /// views first and then resizes the list for the new rows.
        /// </summary>
        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Report")
            {
                BuildSummaryView();
                SetListViewHeightBasedOnChildren(_reportListView);
            }
            
        }

        /// <summary>
        /// The base back handling is not called; BackCommand on the view model decides what
        /// happens.
        /// </summary>
        public override void OnBackPressed()
        {
            base.ViewModel.BackCommand.Execute(null);
        }

        /// <summary>
        /// Sets the list's height to the total measured height of its rows plus dividers, so the
        /// list is tall enough to show every row at once.
        /// </summary>
        public static void SetListViewHeightBasedOnChildren(MvxListView listView)
        {
            var adapter = listView.Adapter;
            if (adapter == null)
            {
                return;
            }


            // An at-most measure spec keeps each row within the list's width, so rows whose text
            // wraps report the height of all their lines. Before the list is laid out its width is
            // 0, and an unspecified spec lets each row report its natural size instead.
            var desiredWidth = View.MeasureSpec.MakeMeasureSpec(listView.Width, listView.Width > 0 ? MeasureSpecMode.AtMost : MeasureSpecMode.Unspecified);

            int totalHeight = 0;
            View view = null;
            for (int i = 0; i < adapter.Count; i++)
            {
                // The previous row view is passed back as the convert view, so the adapter may
                // reuse one view to measure every row.
                view = adapter.GetView(i, view, listView);
                if (i == 0)
                    view.LayoutParameters = new ViewGroup.LayoutParams(desiredWidth, ViewGroup.LayoutParams.WrapContent);

                // A height spec of 0 is the unspecified mode, so each row reports its full content
                // height.
                view.Measure(desiredWidth, 0);
                totalHeight += view.MeasuredHeight;
            }



            var AfterParams = listView.LayoutParameters;
            // Adds the dividers between rows, which number one fewer than the rows; for example, 3
            // rows with a 2px divider add 4px. An empty adapter adds none, so its height is 0.
            AfterParams.Height = totalHeight + (listView.DividerHeight * System.Math.Max(0, adapter.Count - 1));

            // Assigning the parameters back applies the new height to the list.
            listView.LayoutParameters = AfterParams;

        }
    }
}
