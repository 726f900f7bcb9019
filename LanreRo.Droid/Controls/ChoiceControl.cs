using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// Base of the choice fields: the label, the field's values as choices and, with options, a text box shown while the
    /// last value is chosen. The value is the chosen values joined by ";|;", the last one followed by "|||" and the box's text.
    /// </summary>
    public abstract class ChoiceControl : ReportFieldControl
    {
        const string Separator = ";|;", OtherSeparator = "|||";
        readonly TextView _label;
        readonly EditText _other;
        protected readonly LinearLayout Choices;
        protected ReportFieldDto Field;

        protected ChoiceControl(Context context, bool options) : base(context)
        {
            Orientation = Orientation.Vertical;
            AddView(_label = new TextView(context));
            AddView(Choices = new LinearLayout(context) { Orientation = Orientation.Vertical });
            if (!options)
                return;
            AddView(_other = new EditText(context) { Id = Resource.Id.txtFieldOther, Visibility = ViewStates.Gone });
            _other.TextChanged += (s, e) => { if (_other.Visibility == ViewStates.Visible) Choose(Chosen); };
        }

        protected List<string> Values => Field.Values ?? new List<string>();

        protected List<string> Chosen => string.IsNullOrEmpty(Field.Value) ? new List<string>()
            : Field.Value.Split(new[] { Separator }, StringSplitOptions.None).Select(v => v.Split(new[] { OtherSeparator }, StringSplitOptions.None)[0]).ToList();

        /// <summary>Writes the chosen values into the field and tells the view model when the value changed.</summary>
        protected void Choose(IEnumerable<string> chosen)
        {
            var value = string.Join(Separator, chosen.Select(c => _other != null && c == Values.Last() ? c + OtherSeparator + _other.Text : c));
            if (value == (Field.Value ?? ""))
                return;
            Field.Value = value;
            ReportFieldDateControl.Changed(this, Field);
        }

        public override void Update(ReportFieldDto field)
        {
            var rebuild = field != Field;
            Field = field;
            ReportFieldDateControl.Show(this, _label, field);
            if (_other != null)
            {
                var text = (field.Value ?? "").Split(new[] { OtherSeparator }, StringSplitOptions.None).Skip(1).FirstOrDefault() ?? "";
                _other.Visibility = Chosen.Contains(Values.LastOrDefault()) ? ViewStates.Visible : ViewStates.Gone;
                if (_other.Text != text)
                    _other.Text = text;
            }
            ShowChoices(rebuild);
        }

        /// <summary>Shows the values as choices (anew for another field), the chosen ones selected.</summary>
        protected abstract void ShowChoices(bool rebuild);

        /// <summary>Checks the buttons of the chosen values (one button a value, in the values' order).</summary>
        protected void Check(ViewGroup buttons)
        {
            var chosen = Chosen;
            for (int i = 0; i < buttons.ChildCount; i++)
                ((CompoundButton)buttons.GetChildAt(i)).Checked = chosen.Contains(Values[i]);
        }
    }
}
