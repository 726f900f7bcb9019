/*
 * Base for report field views: a LinearLayout whose subclasses refresh themselves from a
 * ReportFieldDto through Update.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LanreRo.Core.Report.Contract;
using LanreRo.Core.Report.Contract.Dto;
namespace LanreRo.Droid.Controls
{
    public abstract class ReportFieldControl : LinearLayout
    {
        public abstract void Update(ReportFieldDto field);

        public ReportFieldControl(Context context) : base(context)
        {

        }

    }
}
