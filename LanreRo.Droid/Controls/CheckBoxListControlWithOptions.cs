using Android.Content;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A check box field whose last value asks for a text (value "...;|;last|||text").
    /// </summary>
    public class CheckBoxListControlWithOptions : CheckBoxListControl
    {
        public CheckBoxListControlWithOptions(Context context, ReportFieldDto field) : base(context, field, true)
        {
        }
    }
}
