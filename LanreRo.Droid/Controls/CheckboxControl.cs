using Android.Content;
using Android.Widget;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A check box field labelled with the field's label; checked, the value is "true", else empty.
    /// </summary>
    public class CheckboxControl : ReportFieldControl
    {
        ReportFieldDto _field;
        readonly CheckBox _box;

        public CheckboxControl(Context context, ReportFieldDto field) : base(context)
        {
            AddView(_box = new CheckBox(context));
            _box.Click += (s, e) =>
            {
                _field.Value = _box.Checked ? "true" : "";
                ReportFieldDateControl.Changed(this, _field);
            };
            Update(field);
        }

        public override void Update(ReportFieldDto field)
        {
            _field = field;
            ReportFieldDateControl.Show(this, _box, field);
            _box.Checked = field.Value == "true";
        }
    }
}
