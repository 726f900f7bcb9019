/*
 * A multi-select report field. ChoiceControl supplies the label, the values and the value
 * encoding, and this class draws one check box per value.
 */
using System.Linq;
using Android.Content;
using Android.Widget;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A field with one check box a value; the checked values are the field's value.
    /// </summary>
    public class CheckBoxListControl : ChoiceControl
    {
        public CheckBoxListControl(Context context, ReportFieldDto field) : this(context, field, false)
        {
        }

        protected CheckBoxListControl(Context context, ReportFieldDto field, bool options) : base(context, options)
        {
            Update(field);
        }

        protected override void ShowChoices(bool rebuild)
        {
            if (rebuild)
            {
                // Rebuilding happens only for a new field, so updating the same field keeps its
                // existing boxes.
                Choices.RemoveAllViews();
                foreach (var value in Values)
                {
                    var box = Calnetro.Droid.Controls.ViewHelper.CreateCheckbox(Context, value);
                    // Each click reads back the checked boxes by position, so child i must stay
                    // the box for Values[i]. For example, with values A, B, C and boxes A and C
                    // checked, the click chooses [A, C].
                    box.Click += (s, e) => Choose(Values.Where((v, i) => ((CheckBox)Choices.GetChildAt(i)).Checked).ToList());
                    Choices.AddView(box);
                }
            }
            Check(Choices);
        }
    }
}
