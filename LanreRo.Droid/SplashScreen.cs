/*
 * Launcher activity that shows the splash layout in portrait while MvvmCross starts, and is kept
 * out of the back stack.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Droid.Views;

namespace LanreRo.Droid
{
	[Activity(Label = "@string/ApplicationName", MainLauncher = true, NoHistory = true, Icon = "@mipmap/Icon", ScreenOrientation = ScreenOrientation.Portrait)]
	public class SplashScreen : MvxSplashScreenActivity
	{
		public SplashScreen() : base(Resource.Layout.SplashScreen)
		{
		}
	}
}
