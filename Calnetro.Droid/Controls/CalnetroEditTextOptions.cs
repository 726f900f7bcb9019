/*
 * Carries the settings CalnetroEditText reads when its Options is set, with two presets for
 * numeric entry.
 */
using Android.Text;
using System;

namespace Calnetro.Droid.Controls
{
    public class CalnetroEditTextOptions
    {
        /// <summary>
        /// Each read builds a new instance, so a caller can change a preset without affecting later
        /// reads.
        /// </summary>
        public static CalnetroEditTextOptions NumberOnly
        {
            get
            {
                // MaxCharacters and MaxDecimals are not read by CalnetroEditText.
                return new CalnetroEditTextOptions()
                {
                    EntryType = CalnetroEditTextInputType.WholeNumber,
                    MaxCharacters = 0,
                    MaxDecimals = 0
                };
            }
        }

        public static CalnetroEditTextOptions DecimalOnly
        {
            get
            {
                // Same as NumberOnly but with the Decimal entry type, which adds the decimal flag
                // to the number keyboard.
                return new CalnetroEditTextOptions()
                {
                    EntryType = CalnetroEditTextInputType.Decimal,
                    MaxCharacters = 0,
                    MaxDecimals = 0
                };
            }
        }

        /// <summary>
        /// Only WholeNumber and Decimal are acted on by CalnetroEditText.
        /// </summary>
        public CalnetroEditTextInputType EntryType { get; set; }

        public int MaxCharacters { get; set; }

        public int MaxDecimals { get; set; }
    }
}
