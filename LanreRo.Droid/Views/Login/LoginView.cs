/*
 * Runs the login screen. It maps the forgot-password link and the password field's Enter key to
 * view-model commands, and shows or hides the version notice as the view model's IsDisabled
 * changes. Its first resume resets the view model, checks the app version and starts a background
 * location lookup.
 */
using Android.App;
using Plugin.Permissions;
using Android.OS;
using Android.Widget;
using MvvmCross.Platform.WeakSubscription;
using LanreRo.Droid.Views.Common;
using LanreRo.Core.ViewModels.Login;

namespace LanreRo.Droid.Views.Login
{
	[Activity(
		Label=""
		)]	
	public class LoginView : BaseActivity<LoginViewModel>
	{
		private EditText _txtUsername;
		private EditText _txtpassword;
		private Button _btnLogin;
		private TextView _txtForgotPassword, _txtVersionUpdate;

		private bool _isFirstLoad = true;

		/// <summary>
		/// Holds the token from WeakSubscribe; keeping it in a field keeps the property-changed
		/// subscription alive while the activity exists.
		/// </summary>
		MvvmCross.Platform.WeakSubscription.MvxNotifyPropertyChangedEventSubscription _token;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.login_view);
			GetRefs();
			_txtVersionUpdate.Visibility = Android.Views.ViewStates.Gone;
			//Events

			_txtForgotPassword.Click += delegate
			{
				ViewModel.ForgotPasswordCommand.Execute();
			};

			_txtpassword.KeyPress += _txtpassword_KeyPress;

			// For Underlined Text
			var content = "<u><font color='#FFFFFF'>" + _txtForgotPassword.Text + "</font></u>";
			// Wrapping the link text in u and font tags and parsing it as HTML gives a white,
			// underlined link.
			_txtForgotPassword.SetText(Android.Text.Html.FromHtml(content), Android.Widget.TextView.BufferType.Spannable);

			_token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
		}

		void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsDisabled")
			{
				// When IsDisabled turns false the notice appears and the link stops taking clicks;
				// when it turns true only the notice is hidden, so clickability is not restored
				// here.
				if (!(ViewModel.IsDisabled))
				{
					_txtVersionUpdate.Visibility = Android.Views.ViewStates.Visible;
					_txtForgotPassword.Clickable = false;
				}
				else
				{
					_txtVersionUpdate.Visibility = Android.Views.ViewStates.Gone;
				}

			}
		}

		protected override void OnResume()
		{
			base.OnResume();
			Plugin.VersionTracking.CrossVersionTracking.Current.Track();

			if (_isFirstLoad)
			{
				_isFirstLoad = false;
				ViewModel.ResetCommand.Execute();
				ViewModel.CheckAppVerCommand.Execute();
				// GetLocation runs off the UI thread and any exception it throws is discarded, so
				// a failed lookup does not reach the activity.
				System.Threading.Tasks.Task.Run(async () =>
					{
						try
						{
							await ViewModel.GetLocation();
						}
						catch (System.Exception)
						{
						}
					}
				);
			}
		}
		private void GetRefs()
		{
			_txtUsername = FindViewById<EditText>(Resource.Id.txt_username_login);
			_txtpassword = FindViewById<EditText>(Resource.Id.txt_password_login);
			_btnLogin = FindViewById<Button>(Resource.Id.btn_text_login);
			_txtForgotPassword = FindViewById<TextView>(Resource.Id.txt_forgot_password_login);
			_txtVersionUpdate = FindViewById<TextView>(Resource.Id.txt_version_login);
		}

		void _txtUsername_KeyPress(object sender, Android.Views.View.KeyEventArgs e)
		{
			e.Handled = false;
			if (e.KeyCode == Android.Views.Keycode.Enter) //if enter key is pressed
			{
				_txtpassword.RequestFocus();
				e.Handled = true;
			}
		}

		void _txtpassword_KeyPress(object sender, Android.Views.View.KeyEventArgs e)
		{
			e.Handled = false;
			// Requiring the Down action makes one Enter press run the login command once rather
			// than again on key-up.
			if (e.Event.Action == Android.Views.KeyEventActions.Down && e.KeyCode == Android.Views.Keycode.Enter)
			{
				ViewModel.LoginCommand.Execute();
				e.Handled = true;
			}
		}


	}
}
