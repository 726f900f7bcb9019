/*
 * Keeps both ends of the range in the field's single string value and splits that string again
 * whenever the pair is needed. A tap records which end is being picked and opens the picker.
 * OnDateSet then rewrites only that end, joins the two again and passes the field to
 * ReportFieldDateControl.Changed, which calls Update to refresh both boxes and publishes the
 * change.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A date range field: its label, the first and the last date, each picked with the date picker; the value is "from|-|to".
    /// </summary>
    public class DateRangeControl : ReportFieldControl, DatePickerDialog.IOnDateSetListener
    {
        const string Separator = "|-|";
        ReportFieldDto _field;
        readonly TextView _label;
        readonly TextView _from;
        readonly TextView _to;
        /// <summary>
        /// The end being picked: 0 for from, 1 for to. Pick sets it before the picker opens, and
        /// OnDateSet reads it.
        /// </summary>
        int _picking;

        public DateRangeControl(Context context, ReportFieldDto field) : base(context)
        {
            Orientation = Orientation.Vertical;
            AddView(_label = new TextView(context));
            AddView(_from = new TextView(context) { Id = Resource.Id.txtFieldDateFrom, Hint = DatePickerDialogFragment.Format });
            AddView(_to = new TextView(context) { Id = Resource.Id.txtFieldDateTo, Hint = DatePickerDialogFragment.Format });
            _from.Click += (s, e) => Pick(0);
            _to.Click += (s, e) => Pick(1);
            Update(field);
        }

        /// <summary>
        /// A null value counts as the bare separator, giving two empty parts; "a|-|b" gives ["a",
        /// "b"].
        /// </summary>
        string[] Dates => (_field.Value ?? Separator).Split(new[] { Separator }, System.StringSplitOptions.None);

        void Pick(int index)
        {
            _picking = index;
            // An empty end opens the picker on today, because the fragment cannot parse "".
            new DatePickerDialogFragment(Dates[index], this).Show(Context);
        }

        public override void Update(ReportFieldDto field)
        {
            _field = field;
            ReportFieldDateControl.Show(this, _label, field);
            _from.Text = Dates[0];
            _to.Text = Dates[1];
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            var dates = Dates;
            dates[_picking] = DatePickerDialogFragment.ToText(year, monthOfYear, dayOfMonth);
            _field.Value = dates[0] + Separator + dates[1];
            ReportFieldDateControl.Changed(this, _field);
        }
    }
}
