/*
 * Inflates the label and editor from a layout and keeps the editor text and the field's Value in
 * step both ways. Typing writes the text into the field and reports it through
 * ReportFieldDateControl.Changed, which calls Update back. Both sides first compare the text with
 * Value (null treated as empty), so that round trip neither loops nor resets the text.
 */
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using Calnetro.Droid.Controls;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A text field (single line, multi line, action plan, whole number or decimal): its label and the typed text as value.
    /// </summary>
    public class ReportFieldTextControl : ReportFieldControl
    {
        ReportFieldDto _field;
        readonly TextView _label;
        readonly CalnetroEditText _text;

        public ReportFieldTextControl(Context context, ReportFieldDto field) : base(context)
        {
            Orientation = Orientation.Vertical;
            LayoutInflater.From(context).Inflate(Resource.Layout.report_field_text_control, this, true);
            _label = FindViewById<TextView>(Resource.Id.txtFieldLabel);
            _text = FindViewById<CalnetroEditText>(Resource.Id.txtFieldValue);
            _text.TextChanged += (s, e) =>
            {
                // Ignores the TextChanged that Update causes when it copies the field's value in.
                if (_text.Text == (_field.Value ?? ""))
                    return;
                _field.Value = _text.Text;
                ReportFieldDateControl.Changed(this, _field);
            };
            Update(field);
        }

        public override void Update(ReportFieldDto field)
        {
            _field = field;
            ReportFieldDateControl.Show(this, _label, field);
            // Multi-line and action plan fields get multi-line input; the other types go through
            // CalnetroEditTextOptions.
            if (field.Type == ReportFieldType.MultiLine || field.Type == ReportFieldType.ActionPlan)
                _text.InputType = InputTypes.ClassText | InputTypes.TextFlagMultiLine;
            else
                _text.Options = new CalnetroEditTextOptions { EntryType = (CalnetroEditTextInputType)field.Type };
            // Setting the text only when it differs keeps Update, called after each keystroke,
            // from writing the editor again.
            if (_text.Text != (field.Value ?? ""))
                _text.Text = field.Value;
        }
    }
}
