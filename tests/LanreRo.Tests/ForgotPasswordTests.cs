/*
 * Drives the forgot-password screen through the shared app fixture. Each test first reaches it
 * from the login screen, then types an address and checks the alert text, which screen remains
 * afterwards and, for a known address, the mail line the server prints to its console.
 */
using Android.OS;
using LanreRo.Core.ViewModels.Login;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using Xunit;

namespace LanreRo.Tests
{
	[Collection("App")]
	public class ForgotPasswordTests
	{
		readonly AppFixture _app;
		public ForgotPasswordTests(AppFixture app) { _app = app; }

		string OpenForgotPassword()
		{
			// The login view model is shown through the MvvmCross presenter only when login is not
			// already the current screen. The presenter call is wrapped in UiThread.Run so it runs
			// on the UI thread.
			if (!_app.Device.Screen().Contains("== LoginView"))
				UiThread.Run(() => Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(LoginViewModel))));
			_app.Device.Wait(5000);
			_app.Device.Tap("txt_forgot_password_login");
			// Returns the screen after the wait, so a caller can check that the forgot-password
			// view opened.
			return _app.Device.Wait(5000);
		}

		[Fact]
		public void KnownEmail_ServerMailsAndScreenClosesToLogin()
		{
			Assert.Contains("== ForgotPasswordView", OpenForgotPassword());
			_app.Device.Type("email_forgot_password_text", "manager@example.com");
			_app.Device.Tap("btnForgotPassword");
			Assert.Contains("Instructions to reset your password were sent", _app.Device.Wait(10000));
			// Answering ok on the success alert also leaves the screen for login, and the next
			// wait checks that no further dialog follows.
			Assert.Contains("== LoginView", _app.Device.Answer("ok"));
			Assert.DoesNotContain("-- dialog", _app.Device.Wait(3000));
			// The fixture's output handler writes ServerOutput under this same lock from the
			// process's reader thread.
			lock (_app.ServerOutput) Assert.Contains("e-mail to manager@example.com", _app.ServerOutput.ToString());
		}

		[Fact]
		public void EmptyOrUnknownEmail_AlertsAndStays()
		{
			OpenForgotPassword();
			// An empty field is rejected as soon as Continue is tapped, while the unknown-address
			// alert is waited for because it comes back from the server.
			Assert.Contains("Please enter your e-mail address.", _app.Device.Tap("btnForgotPassword"));
			_app.Device.Answer("ok");
			_app.Device.Type("email_forgot_password_text", "nobody@example.com");
			_app.Device.Tap("btnForgotPassword");
			Assert.Contains("Please enter a valid e-mail address.", _app.Device.Wait(10000));
			Assert.Contains("== ForgotPasswordView", _app.Device.Answer("ok"));
			Assert.Contains("== LoginView", _app.Device.Back());
		}
	}
}
