/*
 * Redraws fully on every Update. The shared helper sets the text and visibility, the field type
 * sets the size and weight, and the media view is replaced.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A title (heading, title, standard title or subtitle) with the field's media below it.
    /// </summary>
    public class TitleControl : ReportFieldControl
    {
        readonly TextView _title;
        MediaControl _media;

        public TitleControl(Context context, ReportFieldDto field) : base(context)
        {
            Orientation = Orientation.Vertical;
            AddView(_title = new TextView(context));
            Update(field);
        }

        public override void Update(ReportFieldDto field)
        {
            ReportFieldDateControl.Show(this, _title, field);
            // Subtitle 16, standard title 18, any other type 22.
            _title.TextSize = field.Type == ReportFieldType.SubTitle ? 16 : field.Type == ReportFieldType.TitleStandard ? 18 : 22;
            _title.SetTypeface(null, field.Type == ReportFieldType.SubTitle ? TypefaceStyle.Normal : TypefaceStyle.Bold);
            // Removes the old media view so repeated updates do not stack them. A new one is added
            // only when Medias has at least one item; null counts as none.
            if (_media != null)
                RemoveView(_media);
            _media = field.Medias?.Count > 0 ? new MediaControl(Context, field.Medias) : null;
            if (_media != null)
                AddView(_media);
        }
    }
}
