/*
 * Shows either the terms and conditions or the privacy policy in a WebView. The view-model's
 * TermsCondition flag chooses the page and also sets the matching toolbar title. Both pages are
 * HTML files bundled in the app's assets.
 */
using FFImageLoading;
using FFImageLoading.Work;
using LanreRo.Core.ViewModels.Settings;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Webkit;
using Android.Widget;
using LanreRo.Droid.Views.Common;
using LanreRo.Core.Common;
using MvvmCross.Platform.WeakSubscription;
using MvvmCross.Droid.Support.V7.AppCompat;
using Toolbar = Android.Support.V7.Widget.Toolbar;


namespace LanreRo.Droid.Views.Settings
{
    [Activity(Label = "")]
    public class TermsConditionView : BaseActivity<TermsConditionViewModel>
    {
        Toolbar _toolbar;
        TextView _toolbarTitle;

        WebView _webview;
        private MvxNotifyPropertyChangedEventSubscription token;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.terms_view);
            // GetRefs must run before SetUpToolbar and before the title and page are set, since
            // both use the fields it fills.
            GetRefs();
            SetUpToolbar();

            // True shows the terms; any other value falls through to the privacy policy.
            if (ViewModel.TermsCondition)
            {
                _toolbarTitle.Text = "Terms and Condition";
                _webview.LoadUrl("file:///android_asset/terms_and_conditions.html");
            }
            else
            {
                _toolbarTitle.Text = "Privacy Policy";
                _webview.LoadUrl("file:///android_asset/privacy_policy.html");
            }
        }

        private void GetRefs()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            _webview = FindViewById<WebView>(Resource.Id.webview);
        }

        private void SetUpToolbar()
        {
            SetSupportActionBar(_toolbar);
        }
    }
}
