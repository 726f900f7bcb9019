/*
 * An EditText whose keyboard comes from an options object. Assigning Options runs Configure, which
 * returns early on null and otherwise maps the entry type to an Android input type.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Widget;
using System;

namespace Calnetro.Droid.Controls
{
    public class CalnetroEditText : EditText
    {
        private CalnetroEditTextOptions _options;
        public CalnetroEditTextOptions Options
        {
            get
            {
                return this._options;
            }
            set
            {
                this._options = value;
                // Reconfigures on every assignment. A null value leaves the current input type as
                // it was.
                this.Configure();
            }
        }

        public CalnetroEditText(Context context) : base (context)
        {           
        }

        public CalnetroEditText(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
        }

        void Configure()
        {
            if (_options == null)
                return;

            this.ConfigureKeyboardType();
        }

        void ConfigureKeyboardType()
        {
            switch (this._options.EntryType)
            {
                case CalnetroEditTextInputType.WholeNumber:
                    this.InputType = InputTypes.ClassNumber;
                    break;
                case CalnetroEditTextInputType.Decimal:
                    // Adding NumberFlagDecimal to the number class lets the keyboard accept a
                    // decimal separator as well as digits.
                    this.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
                    break;
            }
        }
    }
}
