/*
 * Drives the report form's field controls on the device through the shared AppFixture, checking
 * date, time, date-range, GPS tag, one-time-code and media fields. Open logs the manager in, picks
 * a template and a user, and returns the form's screen dump. Two tests skip the form and attach a
 * control built from a bare ReportFieldDto straight onto the top activity's decor view, removing
 * it again in finally. Dispose returns to the login screen and deletes the stored "report" draft,
 * and Open calls it first, so each test begins at login with no draft.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Android.OS;
using Android.Views;
using Calnetro.Core.CommonBusiness.Dao.Contract;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.ViewModels.Login;
using LanreRo.Droid.Controls;
using LanreRo.Droid.Views.Report;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using Xunit;

namespace LanreRo.Tests
{
	/// <summary>
	/// The App collection makes xUnit hand every test class the same AppFixture and run them one
	/// after another, so they all drive one device and share its screen state.
	/// </summary>
	[Collection("App")]
	public class ReportFieldTests : IDisposable
	{
		readonly AppFixture _app;
		AndroidHost.Device D => _app.Device;
		public ReportFieldTests(AppFixture app) { _app = app; }

		public void Dispose()
		{
			// Login is shown before the draft is deleted, and the wait lets leaving the form
			// finish, because pausing the form can store it as a draft under the "report" key.
			UiThread.Run(() => Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(LoginViewModel))));
			D.Wait(5000);
			Mvx.Resolve<ISysInfoDao>().Delete("report");
		}

		/// <summary>
		/// Resolved on every read, so it is whichever activity is in front at that moment, not the
		/// one from when the test began.
		/// </summary>
		static Android.App.Activity Top => Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

		/// <summary>As the manager, a new report for user1 of template 1 (Store visit assessment) or 2 (Customer survey).</summary>
		string Open(int template)
		{
			Dispose();
			// Fixed stub coordinates; the GPS test expects exactly "6.52,3.38" once location is
			// on.
			Stubs.DeviceSettings.Set("Latitude", "6.52");
			Stubs.DeviceSettings.Set("Longitude", "3.38");
			_app.Login();
			// The inner Until waits for the user to appear after tapping new report, and the outer
			// one waits for the second template name, so both spinners are filled before picking.
			_app.Until("Customer survey", _app.Until("UCHE USER", D.Tap("ivNewReport")));
			// The template argument is the spinner position: 1 or 2, as the summary says.
			D.Pick("spSelectTemplate", template);
			D.Pick("spSelectUser", 1);
			// Returns the screen once the field placeholder layout appears after Next.
			return _app.Until("ll_placeholder", D.Tap("Next"));
		}

		[Fact]
		public void DateAndTime_PickedValuesAreShownInTheirFields()
		{
			Open(1);
			D.Tap("txtFieldDate");
			D.Type("date", "2024-05-17");
			// A date typed as year-month-day into the picker is shown as day/month/year, e.g.
			// 2024-05-17 becomes "17/05/2024".
			Assert.Contains("[txtFieldDate] TextView \"17/05/2024\"", D.Answer("ok"));
			D.Tap("txtFieldTime");
			D.Type("time", "08:30");
			Assert.Contains("[txtFieldTime] TextView \"08:30\"", D.Answer("ok"));
		}

		[Fact]
		public void DateRange_CountsAsEmptyUntilBothDatesArePicked()
		{
			Dispose();
			var range = new ReportFieldDto { Type = ReportFieldType.DateRange, Label = "Period", IsMandatory = true, IsVisible = true };
			ViewGroup root = null;
			View control = null;
			// The control is added directly to the decor view, with no report form around it, so
			// only the DTO's own state is checked.
			UiThread.Run(() => (root = (ViewGroup)Top.Window.DecorView).AddView(control = new DateRangeControl(Top, range)));
			try
			{
				D.Tap("txtFieldDateFrom");
				D.Type("date", "2024-05-01");
				D.Answer("ok");
				// With only the From date set, the mandatory range still counts as empty.
				Assert.False(range.IsValid);
				D.Tap("txtFieldDateTo");
				D.Type("date", "2024-05-31");
				D.Answer("ok");
				// Both dates are joined with "|-|" into the single Value string.
				Assert.Equal("01/05/2024|-|31/05/2024", range.Value);
				Assert.True(range.IsValid);
			}
			finally { UiThread.Run(() => root.RemoveView(control)); }
		}

		[Fact]
		public void GpsTag_TakesTheDevicePosition_WithLocationOffShowsErrorGps()
		{
			Open(1);
			// Fills the first page and continues, so the GPS tag button is on screen.
			D.Type("txtFieldValue", "Shop");
			D.Tap("txtFieldDate");
			D.Answer("ok");
			D.Tap("Yes");
			D.Tap("btnContinue");
			// Location is switched off only around the first tap; finally turns it back on so the
			// second tap and later tests get a position.
			Stubs.DeviceSettings.Set("LocationEnabled", "false");
			try { Assert.Contains("toast: Your location could not be determined.", _app.Until("toast:", D.Tap("btnFieldGpsTag"))); }
			finally { Stubs.DeviceSettings.Set("LocationEnabled", "true"); }
			// The failed attempt leaves the GPS text empty.
			Assert.Contains("[txtFieldGpsTag] TextView \"\"", D.Screen());
			Assert.Contains("[txtFieldGpsTag] TextView \"6.52,3.38\"", _app.Until("6.52,3.38", D.Tap("btnFieldGpsTag")));
		}

		[Fact]
		public void Otp_RefusesMalformedNumberAndWrongCode_RightCodeVerifiesTheField()
		{
			Open(2);
			D.Type("txtOtpPhone", "12345");
			Assert.Contains("Please enter valid phone number", _app.Until("valid phone", D.Tap("Send code")));
			D.Answer("ok");
			// "9" plus nine random digits gives a ten-digit number, so the server log's "SMS to"
			// line for this run can be told apart from earlier runs.
			var phone = "9" + new Random().Next(100000000, 999999999);
			D.Type("txtOtpPhone", phone);
			_app.Until("txtOtpCode", D.Tap("Send code"));
			string code;
			// Takes the six digits the server printed after this phone's "SMS to" line;
			// Groups[1].Value is an empty string if nothing matched.
			lock (_app.ServerOutput) code = Regex.Match(_app.ServerOutput.ToString(), "SMS to " + phone + @"\s+.*:- (\d{6})").Groups[1].Value;
			// Picks a wrong code that always differs from the real one, even when the real code is
			// 000000.
			D.Type("txtOtpCode", code == "000000" ? "111111" : "000000");
			Assert.Contains("Verification code entered is incorrect", _app.Until("incorrect", D.Tap("Verify")));
			D.Answer("ok");
			D.Type("txtOtpCode", code);
			Assert.Contains("Pin has been Verified", D.Tap("Verify"));
			var field = UiThread.Run(() => ((ReportView)Top).ViewModel.Fields.Single(f => f.Type == ReportFieldType.Otp));
			Assert.True(field.IsValid);
			// A verified field stores phone and code joined by "|||".
			Assert.Equal(phone + "|||" + code, field.Value);
		}

		[Fact]
		public void Otp_RightCodeDuringTheResendCountdown_StaysVerifiedWhenTheCountdownEnds()
		{
			Dispose();
			var otp = new ReportFieldDto { Type = ReportFieldType.Otp, Label = "Phone", IsMandatory = true, IsVisible = true };
			ViewGroup root = null;
			OtpControl control = null;
			UiThread.Run(() => (root = (ViewGroup)Top.Window.DecorView).AddView(control = new OtpControl(Top, otp)));
			// Runs a countdown down by hand, as its timer would, until the screen shows the text.
			void Tick(string until) { for (int i = 0; i < 30 && !D.Screen().Contains(until); i++) UiThread.Run(() => control.OnTimedEvent(null, null)); }
			try
			{
				var phone = "9" + new Random().Next(100000000, 999999999);
				D.Type("txtOtpPhone", phone);
				// Lets the first countdown run out until "Resend Otp" shows, resends, then stops
				// the new countdown with 3 seconds left so the code is verified while it is still
				// running.
				_app.Until("Resend (", D.Tap("Send code"));
				Tick("\"Resend Otp\"");
				_app.Until("Resend (", D.Tap("Resend Otp"));
				Tick("Resend (3 seconds)");
				string code;
				lock (_app.ServerOutput) code = Regex.Match(_app.ServerOutput.ToString(), "SMS to " + phone + @"\s+.*:- (\d{6})").Groups[1].Value;
				D.Type("txtOtpCode", code);
				Assert.Contains("Pin has been Verified", D.Tap("Verify"));
				// Waits past the 3 seconds that were left, so the countdown ends after
				// verification; the verified text and value must survive it.
				System.Threading.Thread.Sleep(4000);
				Assert.Contains("Pin has been Verified", D.Screen());
				Assert.Equal(phone + "|||" + code, otp.Value);
			}
			finally { UiThread.Run(() => root.RemoveView(control)); }
		}

		[Fact]
		public void Media_TemplateImageShows_TapOpensItFullScreen()
		{
			// The template's media field shows a 64x64 image, and tapping it opens the full-screen
			// view with the same image.
			Assert.Contains("[imgMedia] ImageViewAsync image 64x64", _app.Until("image 64x64", Open(1)));
			Assert.Contains("[imgFullScreen] ImageViewAsync image 64x64", _app.Until("imgFullScreen] ImageViewAsync image", D.Tap("imgMedia")));
			Assert.EndsWith("/media/sample.png", ((LanreRo.Droid.Views.Report.ImageView)Top).ViewModel.ImageUrl);
		}
	}
}
