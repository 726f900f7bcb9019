/*
 * Shows the forgot-password screen by inflating its layout and, if that layout has a content
 * frame, placing a ForgotPasswordFragment there that shares this activity's view model.
 */
using Android.App;
using LanreRo.Droid.Views.Common;
using LanreRo.Core.ViewModels.Login;

namespace LanreRo.Droid.Views.Login
{
	[Activity(
		Label = ""
		)]
	public class ForgotPasswordView : BaseActivity<ForgotPasswordViewModel>
	{
		protected override void OnCreate(Android.OS.Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.forgot_password_fragment);
            GetRefs();
			if (FindViewById(Resource.Id.content_frame) != null)
			{
				var detailsFrag = new ForgotPasswordFragment();
				// Passing the same instance keeps the fragment and the activity working on one
				// view model.
				detailsFrag.ViewModel = ViewModel;
				var ft = SupportFragmentManager.BeginTransaction();
				ft.Replace(Resource.Id.content_frame, detailsFrag);
				ft.Commit();
			}

		}
        private void GetRefs()
        {
		}
	}
}
