/*
 * Routes view-model requests for the larger layout. LoginViewModel starts the LoginView activity,
 * ForgotPasswordViewModel opens as a dialog fragment over the current activity, and every other
 * type goes to the base Android presenter.
 */
using Android.Content;
using LanreRo.Core.ViewModels.Login;
using LanreRo.Droid.Utilities;
using LanreRo.Droid.Views.Login;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Views;
using Calnetro.Core.Core;

namespace LanreRo.Droid
{
    public class PadPresenter:MvxAndroidViewPresenter
    {
        public PadPresenter()
        {
        }

        public override void Show(MvxViewModelRequest request)
        {
           
            if(request.ViewModelType == typeof(LoginViewModel))
            {
                Intent intent = new Intent(Activity, typeof(LoginView));
                // Coming from the splash screen, login starts normally; from any other activity,
                // ClearTask with NewTask empties the back stack so login becomes the only
                // activity.
                if (Activity.GetType() != typeof(SplashScreen))
                {
                    intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.ClearTop | ActivityFlags.NewTask);
                }
                Activity.StartActivity(intent);
                    
            }
            else if(request.ViewModelType == typeof(ForgotPasswordViewModel))
            {
                var forgotFrag = new ForgotPasswordFragment();
                // The view model is loaded without saved state and assigned before Show, so the
                // fragment's VM cast finds it in OnCreateView.
                forgotFrag.ViewModel = Resolver.CurrentResolver.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
                // The cast requires the current activity to be an MvxAppCompatActivity, which
                // supplies SupportFragmentManager; the fragment is shown under the tag
                // "forgot_password".
                var currActivity = (MvxAppCompatActivity)Helper.CurrentActivity;
                forgotFrag.Show(currActivity.SupportFragmentManager, "forgot_password");
            }
            else
            {
                base.Show(request);
            }
        }
    }
}
