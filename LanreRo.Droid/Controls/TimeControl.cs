/*
 * Stores the time as 24-hour "HH:mm" text. A tap parses that text to seed a 24-hour
 * TimePickerDialog, and OnTimeSet formats the picked time back and reports it through
 * ReportFieldDateControl.Changed, which redraws through Update.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Widget;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A time field: its label and the time (HH:mm); a tap opens the time picker, the picked time is the field's value.
    /// </summary>
    public class TimeControl : ReportFieldControl, TimePickerDialog.IOnTimeSetListener
    {
        ReportFieldDto _field;
        readonly TextView _label;
        readonly TextView _time;

        public TimeControl(Context context, ReportFieldDto field) : base(context)
        {
            Orientation = Orientation.Vertical;
            AddView(_label = new TextView(context));
            AddView(_time = new TextView(context) { Id = Resource.Id.txtFieldTime, Hint = "HH:mm" });
            _time.Click += (s, e) =>
            {
                // Empty or invalid text starts the picker at the current time; only the hour and
                // minute are used.
                var time = DateTime.TryParseExact(_field.Value, "HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out var t) ? t : DateTime.Now;
                new TimePickerDialog(Context, this, time.Hour, time.Minute, true).Show();
            };
            Update(field);
        }

        public override void Update(ReportFieldDto field)
        {
            _field = field;
            ReportFieldDateControl.Show(this, _label, field);
            _time.Text = field.Value;
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            // "hh" in a TimeSpan format gives two-digit hours, matching the "HH" parse; 9 and 5
            // give "09:05". The colon is escaped because custom TimeSpan formats need literals
            // escaped.
            _field.Value = new TimeSpan(hourOfDay, minute, 0).ToString("hh\\:mm");
            ReportFieldDateControl.Changed(this, _field);
        }
    }
}
