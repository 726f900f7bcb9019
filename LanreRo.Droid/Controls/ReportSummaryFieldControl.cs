/*
 * Built once from the field and keeps no reference to it, so later changes to the DTO are not
 * shown. It fills the parent's width and wraps its height.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Utilities;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// Read-only summary row: the field's label above its value.
    /// </summary>
    public class ReportSummaryFieldControl : LinearLayout
    {
        public ReportSummaryFieldControl(Context context, ReportFieldDto field) : base(context)
        {
            Orientation = Orientation.Vertical;
            LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // 10 dp left and right, 5 dp top and bottom, each converted to pixels for the screen.
            SetPadding(Helper.ConvertDpToPx(10), Helper.ConvertDpToPx(5), Helper.ConvertDpToPx(10), Helper.ConvertDpToPx(5));

            var label = new TextView(context) { Text = field.Label, Typeface = Typeface.DefaultBold };
            label.SetTextColor(Color.Black);
            var value = new TextView(context) { Text = field.Value };
            value.SetTextColor(Color.Black);
            AddView(label);
            AddView(value);
        }
    }
}
