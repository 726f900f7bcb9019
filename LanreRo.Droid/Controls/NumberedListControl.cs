/*
 * The field's value is the join of the non-empty lines, and the rows are rebuilt only when a
 * different field object arrives. Each row's TextChanged handler adds a blank row once the last
 * row gets text, then re-reads every row to rewrite the value. Changed calls Update with the same
 * field object, so the rows stay in place while the user types.
 */
using System.Linq;
using Android.Content;
using Android.Widget;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A numbered list: one text box a line and an empty one after the last; the lines are the value, joined by ";|;".
    /// </summary>
    public class NumberedListControl : ReportFieldControl
    {
        const string Separator = ";|;";
        ReportFieldDto _field;
        readonly TextView _label;
        readonly LinearLayout _lines;

        public NumberedListControl(Context context, ReportFieldDto field) : base(context)
        {
            Orientation = Orientation.Vertical;
            AddView(_label = new TextView(context));
            AddView(_lines = new LinearLayout(context) { Orientation = Orientation.Vertical });
            Update(field);
        }

        public override void Update(ReportFieldDto field)
        {
            // Reference comparison: Changed hands back the same object, so typing only refreshes
            // the label, while a new DTO rebuilds the rows.
            var rebuild = field != _field;
            _field = field;
            ReportFieldDateControl.Show(this, _label, field);
            if (!rebuild)
                return;
            _lines.RemoveAllViews();
            // A null or empty value gives only the trailing blank row; "a;|;b" gives rows "1. a",
            // "2. b" and an empty "3.".
            foreach (var line in string.IsNullOrEmpty(field.Value) ? new string[0] : field.Value.Split(new[] { Separator }, System.StringSplitOptions.None))
                AddLine(line);
            AddLine("");
        }

        void AddLine(string text)
        {
            var row = new LinearLayout(Context);
            // The number is the current row count plus one, taken before this row is added.
            row.AddView(new TextView(Context) { Text = (_lines.ChildCount + 1) + "." });
            var box = new EditText(Context) { Id = Resource.Id.txtFieldItem, Text = text };
            box.TextChanged += (s, e) =>
            {
                // Only text in the last row adds a blank row, which keeps one empty row at the
                // end.
                if (row == _lines.GetChildAt(_lines.ChildCount - 1) && box.Text.Length > 0)
                    AddLine("");
                // Child 1 of each row is the EditText (child 0 is the number). Empty rows are
                // skipped, so they leave no empty entries in the value.
                var lines = Enumerable.Range(0, _lines.ChildCount).Select(i => ((EditText)((LinearLayout)_lines.GetChildAt(i)).GetChildAt(1)).Text).Where(t => t.Length > 0);
                _field.Value = string.Join(Separator, lines);
                ReportFieldDateControl.Changed(this, _field);
            };
            row.AddView(box);
            _lines.AddView(row);
        }
    }
}
