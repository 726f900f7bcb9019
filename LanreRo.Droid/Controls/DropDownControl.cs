/*
 * Shows the field's values in a spinner whose position 0 is a blank item, so each value sits one
 * position further than its index in Values. A selection goes to the base class through Choose,
 * and ShowChoices moves the spinner back to the chosen value. The protected constructor carries
 * the options flag that the WithOptions subclass passes.
 */
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A drop-down field: an empty first item, then the field's values; the picked value is the field's value.
    /// </summary>
    public class DropDownControl : ChoiceControl
    {
        readonly Spinner _spinner;

        public DropDownControl(Context context, ReportFieldDto field) : this(context, field, false)
        {
        }

        protected DropDownControl(Context context, ReportFieldDto field, bool options) : base(context, options)
        {
            _spinner = (Spinner)LayoutInflater.From(context).Inflate(Resource.Layout.report_field_dropdown_control, Choices, false);
            Choices.AddView(_spinner);
            // Position 0, the blank item, clears the choice; position n picks Values[n - 1].
            _spinner.ItemSelected += (s, e) => Choose(e.Position > 0 ? new[] { Values[e.Position - 1] } : new string[0]);
            Update(field);
        }

        protected override void ShowChoices(bool rebuild)
        {
            if (rebuild)
            {
                var adapter = new ArrayAdapter<string>(Context, Resource.Layout.spinner_control_item, new[] { "" }.Concat(Values).ToList());
                adapter.SetDropDownViewResource(Resource.Layout.spinner_control_dropdown_item);
                _spinner.Adapter = adapter;
            }
            // IndexOf gives -1 when nothing is chosen or the value is not listed, so +1 lands on
            // the blank item. A value at index 1 is shown at position 2.
            _spinner.SetSelection(Values.IndexOf(Chosen.FirstOrDefault()) + 1);
        }
    }
}
