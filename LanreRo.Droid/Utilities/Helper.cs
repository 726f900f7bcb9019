/*
 * Static Android helpers. They resolve the top activity through the MvvmCross resolver, scale
 * bitmaps and clip them to hexagons, convert units and sizes, check the device, control the soft
 * keyboard, and generate an OTP and post it to a text-messaging HTTP API. Members that read
 * CurrentActivity need a running activity, while others use the application context. Images is a
 * shared static drawable cache that ClearImageCache empties. Progress and CurrentSelectListType
 * are global mutable state.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using FFImageLoading;
using LanreRo.Droid.Controls.Common;
using Microsoft.AppCenter.Analytics;
using MvvmCross.Platform.Droid.Platform;
using Plugin.CurrentActivity;
using Calnetro.Core.Core;

namespace LanreRo.Droid.Utilities
{
    public static partial class Helper
    {
        /// <summary>
        /// Resolved again on every access, so it always reflects whichever activity is currently on
        /// top.
        /// </summary>
        public static Activity CurrentActivity => Calnetro.Core.Core.Resolver.CurrentResolver
            .Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        public static CalnetroProgress Progress { get; set; }
        public static string RES_IMG_PATH = "DalnetixResources/images";
        /// <summary>
        /// Shared by all callers. ClearImageCache empties it as a whole, and there is no per-entry
        /// removal.
        /// </summary>
        public static Dictionary<string, Drawable> Images = new Dictionary<string, Drawable>();
        
        public static Android.Graphics.Typeface GetCustomFont()
        {
            // Creates a new Typeface from the asset on every call; nothing is cached.
            return Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets,
                "Fonts/Roboto-Light.ttf");
        }

        public static Android.Graphics.Bitmap ScaleDownBitmap(Android.Graphics.Bitmap originalImage, float maxImageSize,
            bool filter)
        {
            // Takes the smaller ratio so both sides fit within maxImageSize and the aspect ratio
            // is kept. For example, 800x400 with a max of 200 gives a ratio of 0.25 and a 200x100
            // result. Smaller images are scaled up: 100x50 gives a ratio of 2.
            float ratio = Math.Min(
                maxImageSize / originalImage.Width,
                maxImageSize / originalImage.Height);
            int width = (int) Math.Round(ratio * originalImage.Width);
            int height = (int) Math.Round(ratio * originalImage.Height);
            return Bitmap.CreateScaledBitmap(originalImage, width, height, filter);
        }

        public static Android.Graphics.Bitmap ScaleBitmap(Bitmap originalImage, int wantedWidth, int wantedHeight)
        {
            // Stretches to exactly the requested size without keeping the aspect ratio. For
            // example, 100x50 into 200x200 scales by 2 horizontally and 4 vertically.
            Bitmap output = Bitmap.CreateBitmap(wantedWidth, wantedHeight, Bitmap.Config.Argb8888);
            Canvas canvas = new Android.Graphics.Canvas(output);
            Matrix m = new Matrix();
            m.SetScale((float) wantedWidth / (float) originalImage.Width,
                (float) wantedHeight /
                (float) originalImage.Height);
            canvas.DrawBitmap(originalImage, m, new Paint(Android.Graphics.PaintFlags.FilterBitmap));
            return output;
        }


        public static void ClearImageCache()
        {
            Images.Clear();
        }

        public static int GetDipValue(float pixels)
        {
            // ApplyDimension with Dip converts the value from dp to pixels. At density 2.0, 10
            // becomes 20, and the cast truncates any fraction.
            return (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, pixels,
                CurrentActivity.Resources.DisplayMetrics);
        }

        public static int GetDimension(int resid)
        {
            // Resources.GetDimension returns pixels already scaled for the density; the cast drops
            // the fraction.
            return (int) CurrentActivity.Resources.GetDimension(resid);
        }

        public static string CurrentSelectListType { get; set; }

        public static bool IsTabletDevice()
        {
            // Masks out the screen-size bits, so both large and xlarge layouts count as tablets.
            return ((int) Application.Context.Resources.Configuration.ScreenLayout & (int) ScreenLayout.SizeMask) >= (int) ScreenLayout.SizeLarge;
        }

        public static bool IsScreenPortrait()
        {
            return CurrentActivity.Resources.Configuration.Orientation == Orientation.Portrait;
        }

        public static bool IsTelephonyEnabled
        {
            get
            {
                // Counts as enabled only when the telephony service exists and the SIM state is
                // Ready.
                var manager = (TelephonyManager) CurrentActivity.GetSystemService(Context.TelephonyService);
                if (manager != null && manager.SimState == SimState.Ready)
                    return true;
                else
                    return false;
            }
        }

        public static string FormatMemorySizeWithSuffix(long size)
        {
            string suffix = "MB";
            double sizeCalc = ConvertBytesToMegabytes(size);
            // Sizes above 1000 MB switch to GB. 2,147,483,648 bytes is 2048 MB and shows as "2
            // GB". 1010 MB shows as "0.99 GB" because of the switch point.
            if (sizeCalc > 1000)
            {
                suffix = "GB";
                sizeCalc = ConvertBytesToGigabytes(size);
            }

            return string.Format("{0} {1}", sizeCalc, suffix);
        }

        public static double ConvertBytesToMegabytes(long bytes, int decimals = 2)
        {
            // Uses 1024-based units and rounds to two decimals by default.
            return Math.Round(bytes / 1024f / 1024f, decimals);
        }

        public static double ConvertKilobytesToMegabytes(long kilobytes, int decimals = 2)
        {
            return Math.Round(kilobytes / 1024f, decimals);
        }

        public static double ConvertBytesToGigabytes(long bytes, int decimals = 2)
        {
            return Math.Round(bytes / 1024f / 1024f / 1024f, decimals);
        }

        public static int ConvertDpToPx(int dp)
        {
            var displayMetrics = Application.Context.Resources.DisplayMetrics;
            // Scales by the horizontal physical dpi over the default density of 160. For example,
            // 10 dp on a screen with an Xdpi of 320 gives 20 px.
            return (int) Math.Round(dp * (displayMetrics.Xdpi / (double) DisplayMetricsDensity.Default));
        }

        public static int ConvertPxToDp(int px)
        {
            var displayMetrics = Application.Context.Resources.DisplayMetrics;
            // Uses the same factor as ConvertDpToPx in reverse. Because both round, a round trip
            // can differ by one unit.
            return (int) Math.Round(px / (displayMetrics.Xdpi / (double) DisplayMetricsDensity.Default));
        }

        public static void ShowKeyboard(View pView)
        {
            // The view takes focus first so that ShowSoftInput has a focused view to attach the
            // keyboard to.
            pView.RequestFocus();
            var keyboard = CurrentActivity.GetSystemService(Context.InputMethodService) as InputMethodManager;
            if (keyboard != null)
            {
                keyboard.ShowSoftInput(pView, ShowFlags.Forced);
                keyboard.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
            }
        }

        public static void HideKeyboard(View view)
        {
            var imm = (InputMethodManager) CurrentActivity.GetSystemService(Context.InputMethodService);
            // The view supplies only the window token, so it must be attached to a window.
            imm.HideSoftInputFromWindow(view.WindowToken, 0);
        }

        public static string GenerateOtp()
        {
            // The loop runs from 0 through otp_limit inclusive, so the code has six digits.
            int otp_limit = 5;
            string _allowedChars = "0123456789";
            string otp = String.Empty;
            using (var randNum = RandomNumberGenerator.Create())
            {
                var buffer = new byte[1];
                for (int i = 0; i <= otp_limit; i++)
                {
                    do
                    {
                        randNum.GetBytes(buffer);
                    } while (buffer[0] >= 250);

                    int digit = buffer[0] % _allowedChars.Length;
                    // Appends the digit's numeric value, which matches _allowedChars because it
                    // holds 0–9 in order.
                    otp += digit;
                }
            }

            return otp;
        }

        public static string SendMessage(string number, string otp)
        {
            try
            {
                // UrlDecode runs on the composed text, so any '+' or percent escape in it,
                // including in the otp, is decoded.
                string message_text =
                    WebUtility.UrlDecode("Thank you for registering with us. Your One Time Password is :- " + otp +
                                         "\n- Sent from Alnelia");
                using (WebClient wb = new WebClient())
                {
                    // UploadValues POSTs the fields as a URL-encoded form, and the response body
                    // is returned decoded as UTF-8.
                    byte[] response =
                        wb.UploadValues("http://api.textlocal.in/send/", new NameValueCollection()
                        {
                            {
                                "apiKey",
                                "YOUR_TEXTLOCAL_API_KEY"
                            },

                            {
                                "numbers",
                                number
                            },
                            {
                                "message",
                                message_text
                            },
                            {
                                "sender",
                                "OTPMSG"
                            },
                        });
                    return System.Text.Encoding.UTF8.GetString(response);
                }
            }
            catch (Exception)
            {
                // Any failure, including network errors, returns an empty string, so callers see
                // only that sending failed.
                return "";
            }
        }

        public static Bitmap CreateHexagonShape(Bitmap scaleBitmapImage)
        {
            // The output is always 200x200 whatever the source size, and the whole source is
            // stretched into it.
            var outputSize = 200;

            var output = Bitmap.CreateBitmap(outputSize,
                outputSize, Bitmap.Config.Argb8888);

            var canvas = new Canvas(output);
            Path path = new Path();
            // r leaves a 10 px margin, giving a 90 px radius. rsin60 (about 77.9 px) is the
            // half-width of a hexagon with a point at the top and bottom.
            float height = outputSize,
                width = outputSize,
                cx = width / 2,
                cy = height / 2,
                r = (height / 2) - 10,
                rsin60 = (float) (Math.Sqrt(3) * r / 2),
                hx = width / 2,
                hy = height / 2;
            // Vertices start at the bottom point and run up the left side, over the top and down
            // the right. Clipping fills the path, which closes the edge back to the bottom point.
            path.MoveTo(hx, hy + r);
            path.LineTo(hx - rsin60, hy + r / 2);
            path.LineTo(hx - rsin60, hy - r / 2);
            path.LineTo(hx, hy - r);
            path.LineTo(hx + rsin60, hy - r / 2);
            path.LineTo(hx + rsin60, hy + r / 2);
            path.MoveTo(hx, hy + r);

            // Clipping before drawing limits the bitmap to the hexagon. Pixels outside it stay
            // transparent from the ARGB_8888 allocation.
            canvas.ClipPath(path);
            canvas.DrawBitmap(scaleBitmapImage,
                new Rect(0, 0, scaleBitmapImage.Width, scaleBitmapImage.Height),
                new Rect(0, 0, outputSize, outputSize), null);

            return output;
        }

        public static Bitmap DrawableToBitmap(Drawable drawable)
        {
            int width = drawable.IntrinsicWidth;
            // Drawables with no intrinsic size report -1, such as plain colors; they get a 1x1
            // bitmap instead of a zero-sized one.
            width = width > 0 ? width : 1;
            int height = drawable.IntrinsicHeight;
            height = height > 0 ? height : 1;

            Bitmap bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(bitmap);
            // Setting the bounds to the full canvas makes the drawable scale to fill the bitmap.
            drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
            drawable.Draw(canvas);

            return bitmap;
        }

        public static ShapeDrawable Hexagon()
        {
            var path = new Android.Graphics.Path();
            var height = 200f;
            var width = 200f;
            // x is a third of the width, giving a hexagon with flat top and bottom edges and
            // vertices at x = 0, 66.7, 133.3 and 200.
            var x = width / 3;
            var y = height / 2;
            path.MoveTo(0, y);
            // Reducing y by 3 puts the top and bottom edges at 3 and 197. That keeps half of the 6
            // px stroke inside the 200x200 area.
            y -= 3;
            path.RLineTo(x, -y);
            path.RLineTo(x, 0);
            path.RLineTo(x, y);
            path.RLineTo(-x, y);
            path.RLineTo(-x, 0);
            path.RLineTo(-x, -y);
            // PathShape scales the path from its 200x200 standard size to the drawable's bounds.
            ShapeDrawable hexagon = new ShapeDrawable(new PathShape(path, width, height));
            var p = hexagon.Paint;
            p.Color = Android.Graphics.Color.AliceBlue;
            p.SetStyle(Android.Graphics.Paint.Style.Stroke);
            p.StrokeWidth = 6;
            return hexagon;
        }
    }
}
