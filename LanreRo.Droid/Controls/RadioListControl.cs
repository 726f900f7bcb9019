/*
 * Skill can only be set. Setting it rebuilds the level buttons from the DTO, and the buttons then
 * write straight back into that same DTO's levels, so the caller reads the rating from the object
 * it passed in.
 */
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// Rates a skill: its text, one radio button a level (in the level's colours) and the chosen level's description;
    /// choosing a level marks it Selected and the others not.
    /// </summary>
    public class RadioListControl : LinearLayout
    {
        readonly TextView _text;
        readonly RadioGroup _levels;
        readonly TextView _info;

        public RadioListControl(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
            AddView(_text = new TextView(context) { TextSize = 18 });
            AddView(_levels = new RadioGroup(context));
            AddView(_info = new TextView(context));
        }

        public ReportSkillDto Skill
        {
            set
            {
                _text.Text = value.Text;
                _levels.RemoveAllViews();
                // Levels are shown in ascending Sorder, whatever their order in the list.
                foreach (var level in value.SkillLevels.OrderBy(l => l.Sorder))
                {
                    var radio = Calnetro.Droid.Controls.ViewHelper.CreateRadioButton(Context, level.Text);
                    // Colours apply only when given; Color.ParseColor throws on text it cannot
                    // parse, such as a malformed "#RRGGBB".
                    if (!string.IsNullOrEmpty(level.BackColor))
                        radio.SetBackgroundColor(Color.ParseColor(level.BackColor));
                    if (!string.IsNullOrEmpty(level.ForeColor))
                        radio.SetTextColor(Color.ParseColor(level.ForeColor));
                    radio.Checked = level.Selected;
                    radio.Click += (s, e) =>
                    {
                        // Every level is rewritten, and only the clicked one (compared by
                        // reference) stays Selected.
                        value.SkillLevels.ForEach(l => l.Selected = l == level);
                        _info.Text = level.LevelInfo?.Text;
                    };
                    _levels.AddView(radio);
                }
                // If no level is selected, or it has no info, the description is empty.
                _info.Text = value.SkillLevels.FirstOrDefault(l => l.Selected)?.LevelInfo?.Text;
            }
        }
    }
}
