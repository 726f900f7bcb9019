using Android.Content;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A radio button field whose last value asks for a text (value "last|||text").
    /// </summary>
    public class RadioButtonListControlWithOptions : RadioButtonListControl
    {
        public RadioButtonListControlWithOptions(Context context, ReportFieldDto field) : base(context, field, true)
        {
        }
    }
}
