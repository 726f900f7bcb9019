/*
 * Two MvvmCross value converters for bindings. One renders a DateTime as a short date in the
 * binding's culture. The other wraps any value in a composite format, using the binding parameter
 * as the format spec.
 */
using System;
using MvvmCross.Platform.Converters;

namespace LanreRo.Droid.Converters
{
    public class DateTimeToStringValueConverter : MvxValueConverter<DateTime, String>
    {
        protected override string Convert(DateTime value, Type targetType, object parameter,
            System.Globalization.CultureInfo cultureInfo)
        {
            return value.ToString("d", cultureInfo);
        }
    }

    public class StringFormatValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            if (parameter == null)
                return value;

            // A parameter of "C2" builds "{0:C2}". This overload of string.Format uses the current
            // culture, not the culture argument.
            return string.Format("{0:" + parameter + "}", value);
        }
    }
}
