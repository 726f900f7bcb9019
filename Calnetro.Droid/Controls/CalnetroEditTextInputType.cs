/*
 * Entry kinds for CalnetroEditText options, with fixed values from 0 to 5.
 */
using System;

namespace Calnetro.Droid.Controls
{
    public enum CalnetroEditTextInputType
    {
        SingleLine = 0,
        MultiLine = 1,
        WholeNumber = 2,
        Decimal = 3,
        ActionPlan = 4,
        Date = 5
    }
}
