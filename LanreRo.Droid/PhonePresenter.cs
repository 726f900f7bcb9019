/*
 * Routes view-model requests for the phone layout. LoginViewModel starts LoginView, with the back
 * stack cleared unless the splash screen is showing. Every other type, ForgotPasswordViewModel
 * included, is handled by the base Android presenter.
 */
using Android.Content;
using LanreRo.Core.ViewModels.Login;
using LanreRo.Droid.Views.Login;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Views;

namespace LanreRo.Droid
{
    public class PhonePresenter:MvxAndroidViewPresenter
    {
        public PhonePresenter()
        {
        }

        public override void Show(MvxViewModelRequest request)
        {
           
            if(request.ViewModelType == typeof(LoginViewModel))
            {
                Intent intent = new Intent(Activity, typeof(LoginView));
                // Only the splash screen keeps its task; elsewhere the flags make login the sole
                // activity.
                if (Activity.GetType() != typeof(SplashScreen))
                {
                    intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.ClearTop | ActivityFlags.NewTask);
                }
                Activity.StartActivity(intent);
            }
            else
            {
                base.Show(request);
            }
        }
    }
}
