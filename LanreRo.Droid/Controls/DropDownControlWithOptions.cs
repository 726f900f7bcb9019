using Android.Content;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A drop-down field whose last value asks for a text (value "last|||text").
    /// </summary>
    public class DropDownControlWithOptions : DropDownControl
    {
        public DropDownControlWithOptions(Context context, ReportFieldDto field) : base(context, field, true)
        {
        }
    }
}
