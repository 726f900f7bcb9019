/*
 * Presents the forgot-password view model's layout either as a dialog or as an embedded fragment,
 * telling the two apart by whether Dialog is null. OnCreateView inflates the bound layout, caches
 * its views and shows the close button only in dialog mode. It also makes Enter on the email field
 * run the send command and weakly subscribes to the view model. When EmailSuccessful changes, a
 * dialog closes itself. RetainInstance is set so the fragment survives configuration changes, and
 * OnDestroyView handles the dialog side of that.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using LanreRo.Core.ViewModels.Login;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform.WeakSubscription;
using System;
using System.ComponentModel;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace LanreRo.Droid
{
    public class ForgotPasswordFragment : MvxDialogFragment
    {
        private LinearLayout _llForgotPassword;
        private EditText _txtEmail;
        private Button _btnSendPassword;
        private Toolbar _toolbar;
        private TextView _dialogTitle;
        private TextView _btnClose;
        /// <summary>
        /// Holds the weak subscription made in OnCreateView; the subscription lasts only while this
        /// reference is kept.
        /// </summary>
        private MvxNotifyPropertyChangedEventSubscription token;

        public ForgotPasswordViewModel VM
        {
            get { return (ForgotPasswordViewModel)ViewModel; }
        }

        public override void OnDestroyView()
        {
            // A retained fragment outlives its dialog, so the dismiss listener is cleared first;
            // otherwise the dialog being destroyed would dismiss the retained fragment.
            if (Dialog != null && RetainInstance)
            {
                Dialog.SetOnDismissListener(null);
            }
            base.OnDestroyView();
        }


        public override void OnStart()
        {
            base.OnStart();
            // Dialog is null when the fragment is embedded rather than shown as a dialog, so there
            // is no window to size.
            if (Dialog == null)
                return;


            // Sets a fixed size of 800 by 800 pixels, after base.OnStart has shown the dialog
            // window.
            Dialog.Window.SetLayout(800, 800);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            RetainInstance = true;
            base.OnCreateView(inflater, container, savedInstanceState);
            // A null root keeps the inflated view unattached; the framework attaches the returned
            // view itself.
            var view = this.BindingInflate(Resource.Layout.forgot_password_view, null);
            GetReferences(view);

            if (Dialog != null)
            {
                // The title feature must be requested before the dialog's content is set; the
                // custom title and close button replace it.
                Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
                _btnClose.Visibility = ViewStates.Visible;
            }
            else
            {
                _btnClose.Visibility = ViewStates.Gone;
            }

            _dialogTitle.Text = VM.TextSource.GetText("pgfp_title");

            // The Dialog check keeps Dismiss from running in embedded mode, where the button is
            // also hidden.
            _btnClose.Click += (sender, e) => { if (Dialog != null) { Dismiss(); } };

			_txtEmail.KeyPress += _txtEmail_KeyPress;
			token = VM.WeakSubscribe(ViewModelPropertyChanged);

            return view;
        }

        private void _txtEmail_KeyPress (object sender, View.KeyEventArgs e)
        {
            // Other keys stay unhandled so the EditText still receives typing; only the Enter down
            // event sends, and the matching up event falls through.
            e.Handled = false;
            if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter)
            {
                VM.SendEmailCommand.Execute();
                e.Handled = true;
            }
        }

		private void ViewModelPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			// Other property changes are ignored, and an embedded fragment is never dismissed.
			if (e.PropertyName == nameof(ForgotPasswordViewModel.EmailSuccessful) && Dialog != null) 
			{
				Dismiss ();
			}
		}

        /// <summary>
        /// Each id must exist in the layout; a missing one yields null, and _btnClose and
        /// _dialogTitle are used straight after this call.
        /// </summary>
        private void GetReferences(View view)
        {
            this._txtEmail = view.FindViewById<EditText>(Resource.Id.email_forgot_password_text);
            this._btnSendPassword = view.FindViewById<Button>(Resource.Id.btnForgotPassword);
            this._llForgotPassword = view.FindViewById<LinearLayout>(Resource.Id.forgot_password_list);
            this._toolbar = view.FindViewById<Toolbar>(Resource.Id.tool_bar);
            this._dialogTitle = view.FindViewById<TextView>(Resource.Id.titleDialog);
            this._btnClose = view.FindViewById<TextView>(Resource.Id.btnClose);
        }
    }
}
