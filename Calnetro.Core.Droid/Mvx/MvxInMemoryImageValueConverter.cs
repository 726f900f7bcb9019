/*
 * Binding converter that decodes encoded image bytes into an Android Bitmap.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using Android.Graphics;

namespace Calnetro.Core.Droid.Mvx
{
    public class MvxInMemoryImageValueConverter : MvxValueConverter<byte[], Bitmap>
    {
        protected override Bitmap Convert(byte[] value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            BitmapFactory.Options options = new BitmapFactory.Options { InPurgeable = true };
            // A null array gives null, and so do bytes that BitmapFactory cannot decode;
            // InPurgeable lets the system reclaim the pixel memory.
            return BitmapFactory.DecodeByteArray(value, 0, value.Length, options);
        }
    }
}
