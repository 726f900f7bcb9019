/*
 * Static factories for views built in code. They make radio buttons and checkboxes that fill the
 * parent's width and wrap their text height, and gray divider lines, each with LinearLayout layout
 * parameters.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Calnetro.Droid.Controls
{
    public class ViewHelper
    {
        public static RadioButton CreateRadioButton(Context context, string text)
        {
            var radioButton = new RadioButton(context);
            // Full parent width and content height, so stacked options each take their own row.
            radioButton.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            radioButton.SetText(text, TextView.BufferType.Normal);
            return radioButton;
        }

        public static CheckBox CreateCheckbox(Context context, string text)
        {
            var checkbox = new CheckBox(context);
            checkbox.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            checkbox.SetText(text, TextView.BufferType.Normal);
            return checkbox;
        }

        /// <summary>
        /// A thin divider line: type 1 (table rows) is 1 px, any other type 2 px.
        /// </summary>
        public static View CreateSeperator(Context context, bool isHorizontal, int type = 2)
        {
            var size = type == 1 ? 1 : 2;
            var separator = new View(context);
            // A horizontal line spans the parent's width and is size pixels tall. A vertical line
            // is size pixels wide and as tall as the parent, so type 1 vertical gives a 1 px
            // column.
            separator.LayoutParameters = isHorizontal ? new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, size) : new LinearLayout.LayoutParams(size, ViewGroup.LayoutParams.MatchParent);
            separator.SetBackgroundColor(Android.Graphics.Color.Gray);
            return separator;
        }
    }
}
