/*
 * A ScrollView that keeps focus away from its children. It reports no focusable views and claims
 * success whenever it is asked to focus a descendant, so nothing inside it is actually given focus
 * by these paths.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Calnetro.Droid.Controls
{
    public class NoFocusScrollView : ScrollView
    {
        public NoFocusScrollView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public NoFocusScrollView(Context context)
            : base(context)
        {
        }

        public NoFocusScrollView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public NoFocusScrollView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        public NoFocusScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public override IList<View> GetFocusables(FocusSearchDirection direction)
        {
            // An empty list means a focus search in any direction finds nothing within this view.
            return new List<View>();
        }

        protected override bool OnRequestFocusInDescendants(int direction, Rect previouslyFocusedRect)
        {
            // Returning true tells the caller that focus was taken, without calling any child's
            // RequestFocus.
            return true;
        }
    }
}
