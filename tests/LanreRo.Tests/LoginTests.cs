/*
 * Tests the login screen and Home against the fixture's device and server. The constructor returns
 * to login before each test, and tests that reach Home or end the app go back to login at the end.
 * WithServer points the app's JSON client at a closed port or at a second server process.
 * LoginRequests counts the server's console lines to tell whether a login asked the server at all.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Android.App;
using Android.OS;
using Calnetro.Core.CommonBusiness.Contract;
using Calnetro.Core.CommonBusiness.Dao.Contract;
using Calnetro.Core.Network;
using Calnetro.Core.Session;
using LanreRo.Core.Cache.Contract;
using LanreRo.Core.Cache.Contract.Dto;
using LanreRo.Core.Security.Contract;
using LanreRo.Core.Security.Contract.Dto;
using LanreRo.Core.ViewModels.Login;
using LanreRo.Droid.Views.Login;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using Xunit;

namespace LanreRo.Tests
{
	/// <summary>Login screen and Home: log in, version check, first-run reset, log out, exit.</summary>
	[Collection("App")]
	public class LoginTests
	{
		readonly AppFixture _app;
		AndroidHost.Device D => _app.Device;

		public LoginTests(AppFixture app) { _app = app; ToLogin(); }

		string Until(string text, string screen = "") => _app.Until(text, screen);
		void ToLogin() => _app.ToLogin();

		/// <summary>As AppFixture.Login, but returns the tap's screen: a later Wait would drop the toasts shown since.</summary>
		string LogIn(string user = "manager", string password = "manager123")
		{
			D.Type("txt_username_login", user);
			D.Type("txt_password_login", password);
			return D.Tap("btn_text_login");
		}

		/// <summary>
		/// Valid only while the login view is the top activity; otherwise the cast throws.
		/// </summary>
		static LoginViewModel Vm => ((LoginView)Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity).ViewModel;
		/// <summary>
		/// Binding port 0 makes the system choose a free port, which is released at once, so
		/// nothing listens there afterwards; WithServer(null) relies on that for a closed port.
		/// </summary>
		static int FreePort() { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); var p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p; }
		/// <summary>
		/// Split gives one more part than there are occurrences, so two logged logins give 3.
		/// Callers only compare two counts, so the extra one cancels out.
		/// </summary>
		int LoginRequests() { lock (_app.ServerOutput) return _app.ServerOutput.ToString().Split("User.Login").Length; }

		/// <summary>Runs act with the JSON client pointed at url (a closed port when null), then restores it.</summary>
		void WithServer(string url, Action act)
		{
			var client = Mvx.Resolve<IJsonClient>();
			var old = client.ServerUrl;
			client.ServerUrl = url ?? "http://127.0.0.1:" + FreePort() + "/";
			// The old url is restored even when an assertion inside act throws, so later tests
			// reach the fixture's server again.
			try { act(); } finally { client.ServerUrl = old; }
		}

		[Fact]
		public void Login_RightCredentials_OpensHome()
		{
			// Until keeps polling, for at most 30 s, from the tap's own screen until Home appears.
			var s = Until("== HomeView", LogIn());
			Assert.Contains("[toolbar_title] TextView \"Home\"", s);
			Assert.Contains("Hi Mary,", s);
			Assert.Contains("welcome back!", s);
			Assert.Contains("[ivNewReport]", s);
			Assert.Contains("[ivViewTemplate]", s);
			Assert.Contains("[ivReportList]", s);
			Assert.Contains("menu: [mnu_settings] Settings, [mnu_logout] Logout", s);
			ToLogin();
		}

		[Fact]
		public void Login_WrongPassword_ShowsWrongLogin()
		{
			// The toast is read from the tap's screen, because it stays listed only until the next
			// command.
			var s = Until("Wrong username or password.", LogIn("manager", "wrong"));
			Assert.StartsWith("== LoginView", s);
			Assert.Contains("-- toast: Wrong username or password.", s);
		}

		[Fact]
		public void Login_EmptyField_ShowsWrongLoginWithoutRequest()
		{
			var before = LoginRequests();
			Assert.Contains("-- toast: Wrong username or password.", Until("Wrong username", LogIn("manager", "")));
			// An unchanged count shows that an empty password was turned down without a request.
			Assert.Equal(before, LoginRequests());
		}

		[Fact]
		public void Login_ServerDown_ShowsNoConnection()
		{
			// a user never stored on the device, so the login must ask the server
			WithServer(null, () => Assert.Contains("-- toast: No connection to the server.", Until("No connection", LogIn("nobody", "x"))));
		}

		[Fact]
		public void Login_AfterCompletedSync_IsLocalWithoutServer()
		{
			// The first login stores the manager on the device; the recorded completed sync then
			// lets both later logins be judged without the server.
			Until("== HomeView", LogIn());
			ToLogin();
			Mvx.Resolve<ISynchronizationDelegate>().SetLastSyncInfo(new SynchronizationInfoDto { Date = DateTime.Now, IsCompleted = true });
			try
			{
				var before = LoginRequests();
				WithServer(null, () =>
				{
					Assert.Contains("Wrong username or password.", Until("Wrong username", LogIn("manager", "wrong")));
					Assert.Contains("Hi Mary,", Until("== HomeView", LogIn()));
				});
				// Both the wrong and the right password were answered with no User.Login line
				// added.
				Assert.Equal(before, LoginRequests());
			}
			finally { Mvx.Resolve<IMaintainConfigurationService>().Remove("lastsyncsuccess"); ToLogin(); }
		}

		[Fact]
		public void VersionCheck_MandatoryNewer_DecliningShowsVersionNotice()
		{
			// A second server with a mandatory required version of 9.9.9, started and awaited the
			// way the fixture starts its own.
			var port = FreePort();
			var ready = new ManualResetEventSlim();
			var server = Process.Start(new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Stubs.Server.dll")}\" --port {port} --required-version 9.9.9 --mandatory")
			{ RedirectStandardOutput = true, UseShellExecute = false });
			server.OutputDataReceived += (s, e) => { if (e.Data?.Contains("listening") == true) ready.Set(); };
			server.BeginOutputReadLine();
			// The view model is taken once, while the login view is still on top.
			var vm = Vm;
			try
			{
				Assert.True(ready.Wait(60000));
				WithServer($"http://127.0.0.1:{port}/", () =>
				{
					// a two-digit part: 10.0.0 is newer than 9.9.9, so nothing is asked and the link stays
					var version = Stubs.DeviceSettings.Get("AppVersion", "1.0.0.0");
					Stubs.DeviceSettings.Set("AppVersion", "10.0.0.0");
					// IsDisabled is reset first so that the poll below sees this check's own
					// result.
					UiThread.Run(() => { vm.IsDisabled = false; vm.CheckAppVerCommand.Execute(null); });
					for (int i = 0; i < 60 && !vm.IsDisabled; i++) Thread.Sleep(500);
					Stubs.DeviceSettings.Set("AppVersion", version);
					Assert.True(vm.IsDisabled);
					Assert.DoesNotContain("Update available", D.Screen());

					// Runs the check again with the restored version, which the test expects to be
					// older than 9.9.9.
					UiThread.Run(() => vm.CheckAppVerCommand.Execute(null));
					var s = Until("Update available");
					Assert.Contains("A new version of the app is available. Please update.", s);
					Assert.DoesNotContain("[txt_version_login]", s);
					// The version text is hidden while the dialog is up and comes back after
					// Cancel, while the forgot-password link stays unclickable.
					Assert.Contains("[txt_version_login]", D.Answer("Cancel"));
					Assert.Equal("error: txt_forgot_password_login is not clickable", D.Execute("tap txt_forgot_password_login"));
					Assert.StartsWith("== LoginView", D.Screen());
				});
			}
			finally
			{
				server.Kill(true);
				// Finishing the current activity and waiting leaves ToLogin to relaunch or log
				// out, as the screen then needs.
				UiThread.Run(() => Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity.Finish());
				D.Wait();
				ToLogin();
			}
		}

		[Fact]
		public void Reset_RunsOnlyWithoutItsFlag()
		{
			Until("== HomeView", LogIn());
			ToLogin();
			var sysInfo = Mvx.Resolve<ISysInfoDao>();
			var users = Mvx.Resolve<ISecurityService>();
			// The IsVer4 flag is present after a login, so the first reset keeps the stored
			// manager. Once the flag is deleted, the reset removes the user and writes the flag
			// again.
			Assert.NotNull(sysInfo.Find("IsVer4"));
			Vm.ResetCommand.Execute(null);
			Assert.NotNull(users.GetUser(null, "manager"));
			sysInfo.Delete("IsVer4");
			Vm.ResetCommand.Execute(null);
			Assert.Null(users.GetUser(null, "manager"));
			Assert.NotNull(sysInfo.Find("IsVer4"));
		}

		[Fact]
		public void Logout_AsksThenClearsSession()
		{
			Until("== HomeView", LogIn());
			Assert.Contains("Do you really want to log out?", D.Menu("mnu_logout"));
			Assert.DoesNotContain("-- dialog", D.Answer("no"));
			D.Menu("mnu_logout");
			Assert.StartsWith("== LoginView", Until("== LoginView", D.Answer("yes")));
			// Logging out also empties CurrentUser in the session.
			Assert.Null(BaseAppSession.Current.Get<UserDto>("CurrentUser"));
		}

		[Fact]
		public void Back_OnHome_AsksThenEndsApp()
		{
			Until("== HomeView", LogIn());
			Assert.Contains("Do you really want to exit?", D.Back());
			Assert.StartsWith("== HomeView", D.Answer("no"));
			D.Back();
			// Confirming the exit ends the app, so the screen shows no activity until ToLogin
			// relaunches it.
			Assert.StartsWith("(no activity", D.Answer("yes"));
			ToLogin();
		}
	}
}
