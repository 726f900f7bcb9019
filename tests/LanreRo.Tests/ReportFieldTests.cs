using System;
using System.Text.RegularExpressions;
using Android.OS;
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using Xunit;

namespace LanreRo.Tests
{
	[Collection("App")]
	public class ReportFieldTests
	{
		readonly AppFixture _app;
		public ReportFieldTests(AppFixture app) { _app = app; }

		ReportFieldDto Field(ReportFieldType type) => new ReportFieldDto { Type = type, Label = type.ToString(), Mandatory = true, IsMandatory = true, IsVisible = true };

		/// <summary>Logs in and shows the control on Home; the action runs with it, then it is removed.</summary>
		void With(Func<Android.Content.Context, View> create, Action<string> act)
		{
			if (_app.Device.Screen().Contains("LoginView")) _app.Login();
			for (int i = 0; i < 40 && !_app.Device.Screen().Contains("HomeView"); i++) System.Threading.Thread.Sleep(1000);
			var scr = _app.Device.Screen(); Assert.True(scr.Contains("HomeView"), scr + _app.ServerOutput);
			View control = null;
			ViewGroup parent = null;
			UiThread.Run(() =>
			{
				var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
				parent = activity.FindViewById<ViewGroup>(LanreRo.Droid.Resource.Id.llButtonLayout);
				parent.AddView(control = create(activity));
			});
			try { act(_app.Device.Screen()); }
			finally { UiThread.Run(() => parent.RemoveView(control)); }
		}

		[Fact]
		public void DateAndTime_PickedValuesAreWrittenAndShown()
		{
			var date = Field(ReportFieldType.Date);
			var time = Field(ReportFieldType.Time);
			With(c => new ReportFieldDateControl(c, date), _ =>
			With(c => new TimeControl(c, time), _ =>
			{
				_app.Device.Tap("txtFieldDate");
				_app.Device.Type("date", "2024-05-17");
				Assert.Contains("[txtFieldDate] TextView \"17/05/2024\"", _app.Device.Answer("ok"));
				Assert.Equal("17/05/2024", date.Value);
				_app.Device.Tap("txtFieldTime");
				_app.Device.Type("time", "08:30");
				Assert.Contains("[txtFieldTime] TextView \"08:30\"", _app.Device.Answer("ok"));
				Assert.Equal("08:30", time.Value);
			}));
		}

		[Fact]
		public void DateRange_IsIncompleteUntilBothDatesArePicked()
		{
			var range = Field(ReportFieldType.DateRange);
			With(c => new DateRangeControl(c, range), _ =>
			{
				_app.Device.Tap("txtFieldDateFrom");
				_app.Device.Type("date", "2024-05-01");
				_app.Device.Answer("ok");
				Assert.False(range.IsValid);
				_app.Device.Tap("txtFieldDateTo");
				_app.Device.Type("date", "2024-05-31");
				_app.Device.Answer("ok");
				Assert.Equal("01/05/2024|-|31/05/2024", range.Value);
				Assert.True(range.IsValid);
			});
		}

		[Fact]
		public void GpsTag_TakesTheDevicePosition_OrShowsErrorGpsWithLocationOff()
		{
			var gps = Field(ReportFieldType.GpsTag);
			With(c => new GpsTagControl(c, gps), _ =>
			{
				Stubs.DeviceSettings.Set("LocationEnabled", "false");
				Assert.Contains("toast: Your location could not be determined.", _app.Device.Tap("btnFieldGpsTag"));
				Assert.Null(gps.Value);
				Stubs.DeviceSettings.Set("LocationEnabled", "true");
				Stubs.DeviceSettings.Set("Latitude", "52.52");
				Stubs.DeviceSettings.Set("Longitude", "13.405");
				_app.Device.Tap("btnFieldGpsTag");
				Assert.Contains("[txtFieldGpsTag] TextView \"52.52,13.405\"", _app.Device.Wait(3000));
				Assert.Equal("52.52,13.405", gps.Value);
			});
		}

		[Fact]
		public void Otp_RefusesMalformedNumberAndWrongCode_RightCodeVerifies()
		{
			var otp = Field(ReportFieldType.Otp);
			With(c => new OtpControl(c, otp), _ =>
			{
				_app.Device.Type("txtOtpPhone", "12345");
				Assert.Contains("Please enter valid phone number", _app.Device.Tap("Send code") + _app.Device.Wait(2000));
				_app.Device.Answer("ok");
				_app.Device.Type("txtOtpPhone", "9876543210");
				_app.Device.Tap("Send code");
				_app.Device.Wait(5000);
				string code;
				lock (_app.ServerOutput) code = Regex.Match(_app.ServerOutput.ToString(), @"SMS to 9876543210\s+.*:- (\d{6})").Groups[1].Value;
				_app.Device.Type("txtOtpCode", code == "000000" ? "111111" : "000000");
				Assert.Contains("Verification code entered is incorrect", _app.Device.Tap("Verify") + _app.Device.Wait(2000));
				_app.Device.Answer("ok");
				_app.Device.Type("txtOtpCode", code);
				Assert.Contains("Pin has been Verified", _app.Device.Tap("Verify"));
				Assert.True(otp.IsVerified);
				Assert.Equal("9876543210|||" + code, otp.Value);
			});
		}
	}
}
