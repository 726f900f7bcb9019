/*
 * Draws one radio button per value inside the base class's Choices area; clicking a button passes
 * that single value to Choose. ShowChoices rebuilds the buttons only when asked, then lets Check
 * mark the chosen one. The protected constructor carries the options flag used by the WithOptions
 * subclass.
 */
using Android.Content;
using Android.Widget;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A field with one radio button a value; the chosen value is the field's value.
    /// </summary>
    public class RadioButtonListControl : ChoiceControl
    {
        readonly RadioGroup _group;

        public RadioButtonListControl(Context context, ReportFieldDto field) : this(context, field, false)
        {
        }

        protected RadioButtonListControl(Context context, ReportFieldDto field, bool options) : base(context, options)
        {
            Choices.AddView(_group = new RadioGroup(context));
            Update(field);
        }

        protected override void ShowChoices(bool rebuild)
        {
            if (rebuild)
            {
                _group.RemoveAllViews();
                foreach (var value in Values)
                {
                    var radio = Calnetro.Droid.Controls.ViewHelper.CreateRadioButton(Context, value);
                    // The loop variable is captured per iteration, so each button reports its own
                    // value.
                    radio.Click += (s, e) => Choose(new[] { value });
                    _group.AddView(radio);
                }
            }
            Check(_group);
        }
    }
}
