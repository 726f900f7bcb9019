/*
 * Builds a read-only detail screen for one report category entirely in code. OnCreate inflates a
 * layout holding an empty container, looks up the views, titles the toolbar with the category name
 * and then fills the container. For each skill it adds a name label and, beneath it, a block for
 * the first selected level: the level text in bold, optional extra info and a separator, on the
 * level's background colour if one is given. Skills with no selected level show only their name.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.ViewModels.Report;
using LanreRo.Droid.Utilities;
using Calnetro.Droid.Controls;
using LanreRo.Droid.Views.Common;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace LanreRo.Droid.Views.Report
{
    [Activity(Label = "")]
    public class ReportSummaryCategoryDetailView : BaseActivity<ReportSummaryCategoryDetailViewModel>
    {
        private LinearLayout llCategoryDetail;
        Toolbar _toolbar;
        TextView _toolbarTitle;
        
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.reportsummary_category_detail_view);

            // GetRefs must run before SetupToolbar and CreateUI, because both use the fields it
            // sets.
            GetRefs();
            SetupToolbar();
            // ViewModel.Category must be non-null here and in SetupToolbar. Its Skills and each
            // skill's SkillLevels must also be non-null, or the loops throw.
            CreateUI(ViewModel.Category);
        }

        private void CreateUI(ReportCategoryDto category)
        {
            foreach (var skill in category.Skills)
            {
                // Margins are given in dp and converted to pixels, so a 10 dp margin scales with
                // screen density. The name label has no bottom margin, so the level block sits
                // right under it.
                var skillNameLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                {
                    LeftMargin = Helper.ConvertDpToPx(10),
                    RightMargin = Helper.ConvertDpToPx(10),
                    TopMargin = Helper.ConvertDpToPx(10)
                };

                var textViewSkillName = new TextView(this)
                {
                    Text = skill.Text,
                    LayoutParameters = skillNameLayoutParams,
                    TextSize = Helper.IsTabletDevice() ? 20f : 16
                };
                textViewSkillName.SetTextColor(Color.Black);
                textViewSkillName.Typeface = Helper.GetCustomFont();

                llCategoryDetail.AddView(textViewSkillName);

                for (int i = 0; i < skill.SkillLevels.Count; i++)
                {
                    var item = skill.SkillLevels[i];

                    // Only the first selected level is shown, because the break after adding its
                    // block ends the scan. If the levels at indices 1 and 3 are both selected,
                    // only index 1 appears.
                    if (item.Selected)
                    {
                        var ll = new LinearLayout(this);
                        var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                        {

                        };
                        ll.Orientation = Orientation.Vertical;
                        ll.LayoutParameters = layoutParams;

                        // Without a colour the block keeps no background. A non-empty string must
                        // be in a form Color.ParseColor accepts, such as "#RRGGBB", or parsing
                        // throws.
                        if (!string.IsNullOrEmpty(item.BackColor))
                        {
                            ll.SetBackgroundColor(Color.ParseColor(item.BackColor));
                        }

                        var levelTextViewLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                        {
                            LeftMargin = Helper.ConvertDpToPx(10),
                            RightMargin = Helper.ConvertDpToPx(10),
                            BottomMargin= Helper.ConvertDpToPx(10),
                            TopMargin = Helper.ConvertDpToPx(5)
                        };

                        var levelTextView = new TextView(this)
                        {
                            Text = item.Text,
                            LayoutParameters = levelTextViewLayoutParams,
                            TextSize = Helper.IsTabletDevice() ? 18f : 14
                        };
                        levelTextView.SetTextColor(Color.Black);
                        levelTextView.SetTypeface(Helper.GetCustomFont(), TypefaceStyle.Bold);

                        var levelInfoTextViewLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                        {
                            LeftMargin = Helper.ConvertDpToPx(10),
                            RightMargin = Helper.ConvertDpToPx(10),
                            BottomMargin = 0,
                            TopMargin = 0
                        };

                        // LevelInfo must be non-null. When its Text is null or empty, the view is
                        // still added but set to Gone, so it takes no space and the separator
                        // follows the level text directly.
                        var levelInfoTextView = new TextView(this)
                        {
                            Text = item.LevelInfo.Text,
                            LayoutParameters = levelInfoTextViewLayoutParams,
                            TextSize = Helper.IsTabletDevice() ? 18f : 14
                        };
                        levelInfoTextView.SetTextColor(Color.Black);
                        levelInfoTextView.Typeface = Helper.GetCustomFont();
                        levelInfoTextView.Visibility = string.IsNullOrEmpty(item.LevelInfo.Text) ? ViewStates.Gone : ViewStates.Visible;

                        ll.AddView(levelTextView);
                        ll.AddView(levelInfoTextView);
                        // The separator is added inside the coloured block, so it closes each
                        // level on the same background.
                        ll.AddView(ViewHelper.CreateSeperator(this, true));
                        llCategoryDetail.AddView(ll);

                        break;
                    }
                }
            }
        }

        private void SetupToolbar()
        {
            SetSupportActionBar(_toolbar);
            // The category name goes in the toolbar's own TextView, since the activity label is
            // empty.
            _toolbarTitle.Text = ViewModel.Category.Name;
        }

        private void GetRefs()
        {
            llCategoryDetail = FindViewById<LinearLayout>(Resource.Id.llCategoryDetail);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
        }
    }
}
