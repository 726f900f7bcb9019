/*
 * Links a text date field to the Android date picker. The constructor parses the field text once.
 * OnCreateDialog opens the picker on that date, and ToText turns the picked date back into text in
 * the same format. The picker counts months from zero, so both conversions shift the month by one.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// Shows a DatePickerDialog starting at a field's date (dd/MM/yyyy) or today; the listener gets the picked date.
    /// </summary>
    public class DatePickerDialogFragment : Android.Support.V4.App.DialogFragment
    {
        public const string Format = "dd/MM/yyyy";
        readonly DateTime _date;
        readonly DatePickerDialog.IOnDateSetListener _listener;

        public DatePickerDialogFragment(string value, DatePickerDialog.IOnDateSetListener listener)
        {
            // A null, empty or badly formatted value falls back to today. Parsing is invariant, so
            // the day/month order does not depend on the device locale.
            _date = DateTime.TryParseExact(value, Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : DateTime.Today;
            _listener = listener;
        }

        /// <summary>
        /// monthOfYear is zero-based, so 0 becomes January; day 5 gives "05/01/" followed by the
        /// year.
        /// </summary>
        public static string ToText(int year, int monthOfYear, int dayOfMonth) => new DateTime(year, monthOfYear + 1, dayOfMonth).ToString(Format, CultureInfo.InvariantCulture);

        /// <summary>
        /// The context must be a support FragmentActivity, or the cast throws.
        /// </summary>
        public void Show(Context context) => Show(((FragmentActivity)context).SupportFragmentManager, "date");

        public override Dialog OnCreateDialog(Bundle savedInstanceState) => new DatePickerDialog(Activity, _listener, _date.Year, _date.Month - 1, _date.Day);
    }
}
