using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using LanreRo.Core.Messages;
using LanreRo.Core.Report.Contract.Dto;
using MvvmCross.Plugins.Messenger;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A date field: its label and the date (dd/MM/yyyy); a tap opens the date picker, the picked date is the field's value.
    /// </summary>
    public class ReportFieldDateControl : ReportFieldControl, DatePickerDialog.IOnDateSetListener
    {
        ReportFieldDto _field;
        readonly TextView _label;
        readonly TextView _date;

        public ReportFieldDateControl(Context context, ReportFieldDto field) : base(context)
        {
            Orientation = Orientation.Vertical;
            AddView(_label = new TextView(context));
            AddView(_date = new TextView(context) { Id = Resource.Id.txtFieldDate, Hint = DatePickerDialogFragment.Format });
            _date.Click += (s, e) => new DatePickerDialogFragment(_field.Value, this).Show(Context);
            Update(field);
        }

        public override void Update(ReportFieldDto field)
        {
            _field = field;
            Show(this, _label, field);
            _date.Text = field.Value;
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            _field.Value = DatePickerDialogFragment.ToText(year, monthOfYear, dayOfMonth);
            Changed(this, _field);
        }

        /// <summary>Shows the field's label (marked * when mandatory) and hides the control of a hidden field.</summary>
        internal static void Show(ReportFieldControl control, TextView label, ReportFieldDto field)
        {
            label.Text = field.Label + (field.IsMandatory ? " *" : "");
            control.Visibility = field.IsVisible ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>Shows the field's new value and tells the view model.</summary>
        internal static void Changed(ReportFieldControl control, ReportFieldDto field)
        {
            control.Update(field);
            Calnetro.Core.Core.Resolver.CurrentResolver.Resolve<IMvxMessenger>().Publish(new FieldValueChangedMessage(control, field));
        }
    }
}
