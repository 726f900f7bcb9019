/*
 * Base activity for MvvmCross screens that applies shared setup on creation. OnCreate registers
 * the activity with the current-activity plugin, configures the default font, and locks phones,
 * but not tablets, to portrait. It forwards permission results to the Permissions plugin. It also
 * watches touches so that a tap outside a focused text field clears focus and hides the keyboard.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LanreRo.Droid.Utilities;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace LanreRo.Droid.Views.Common
{
    public class BaseActivity<T> : MvxAppCompatActivity<T> where T : class, MvvmCross.Core.ViewModels.IMvxViewModel
    {
        protected bool isFirstResume = true;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Set on every creation, so the plugin refers to whichever activity was created most
            // recently.
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = this;
            Calligraphy.CalligraphyConfig.InitDefault(new Calligraphy.CalligraphyConfig.Builder()
                    .SetDefaultFontPath("Fonts/Roboto-Light.ttf")
                    .SetFontAttrId(Resource.Attribute.fontPath)
                    .DisablePrivateFactoryInjection()
                    .Build());

            // Lock the screen on mobile phones
            if (!Helper.IsTabletDevice())
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Hands the result to the Permissions plugin so its request can complete. The base
            // implementation is not called.
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Only a Down event is checked. The raw screen coordinates are tested against the focused
        /// EditText's global visible rectangle. The event is always passed on to base, so the tap
        /// still reaches its target.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            if (ev.Action == MotionEventActions.Down)
            {
                View v = CurrentFocus;
                if (v is EditText)
                {
                    Rect outRect = new Rect();
                    v.GetGlobalVisibleRect(outRect);
                    if (!outRect.Contains((int)ev.RawX, (int)ev.RawY))
                    {
                        v.ClearFocus();
                        Helper.HideKeyboard(v);
                    }
                }
            }
            return base.DispatchTouchEvent(ev);
        }

    }
}
