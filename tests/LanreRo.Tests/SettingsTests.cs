/*
 * Drives the settings screen: the last-sync message, synchronization online and offline, the
 * online switch, clearing the cache, reset, and the local terms pages. Services fetched with R<T>
 * set up and check state directly while the device is driven through menus and dialogs.
 * OpenSettings logs in first when the login screen is showing. Until polls for up to about 30 s
 * and also waits for any busy dialog to close; Sync notes the time before tapping and waits until
 * the stored last-sync date reaches it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Calnetro.Core.Core.Cross.Db;
using Calnetro.Core.Network;
using Calnetro.Core.Session;
using LanreRo.Core.Cache.Contract;
using LanreRo.Core.Cache.Contract.Dto;
using LanreRo.Core.Report.Contract;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.Security.Contract;
using LanreRo.Core.Security.Contract.Dto;
using MvvmCross.Platform;
using Xunit;

namespace LanreRo.Tests
{
	[Collection("App")]
	public class SettingsTests
	{
		readonly AppFixture _app;
		public SettingsTests(AppFixture app) { _app = app; }

		/// <summary>
		/// Shorthand for resolving a service from the MvvmCross container.
		/// </summary>
		static T R<T>() where T : class => Mvx.Resolve<T>();
		static UserDto CurrentUser => BaseAppSession.Current.Get<UserDto>("CurrentUser");

		string OpenSettings()
		{
			if (_app.Device.Screen().Contains("== LoginView")) LoginHome();
			return _app.Device.Menu("mnu_settings");
		}

		void LoginHome()
		{
			_app.Login();
			Until(s => s.Contains("== HomeView"));
		}

		void Logout()
		{
			_app.Device.Menu("mnu_logout");
			_app.Device.Answer("yes");
		}

		/// <summary>Polls the screen until done (at most 30 s); the busy dialog must be gone too.</summary>
		string Until(Func<string, bool> done)
		{
			var s = _app.Device.Wait(1000);
			// Up to 60 polls of 500 ms; it keeps polling while a dialog is present even when the
			// condition already holds.
			for (int i = 0; i < 60 && (!done(s) || s.Contains("-- dialog")); i++) { Thread.Sleep(500); s = _app.Device.Screen(); }
			Assert.True(done(s), s);
			return s;
		}

		string Sync()
		{
			var start = DateTime.Now;
			_app.Device.Tap("Synchronize");
			// With no sync info yet the ?. gives null, and null >= start is false, so polling goes
			// on until a sync is stored.
			return Until(s => R<ISynchronizationDelegate>().GetLastSyncInfo().Result?.Date >= start);
		}

		[Fact]
		public void OpenSettings_ShowsLastSyncDateAndState_SaveGoesHome()
		{
			var date = new DateTime(2024, 3, 5, 14, 30, 0);
			R<ISynchronizationDelegate>().SetLastSyncInfo(new SynchronizationInfoDto { Date = date, IsCompleted = false });
			OpenSettings();
			var screen = Until(s => s.Contains("Last synchronization"));
			// The message uses the current culture's short date and short time formats for the
			// stored date.
			Assert.Contains(string.Format("Last synchronization failed on {0:d} at {0:t}.", date), screen);
			Assert.Contains("== HomeView", _app.Device.Tap("Save"));
		}

		[Fact]
		public void Sync_StoresUsersTemplatesAndLastSync_ThenLoginWorksWithServerUnreachable()
		{
			if (!_app.Device.Screen().Contains("== LoginView")) Logout();
			// Clearing the sync info makes settings report that no synchronization has been
			// conducted.
			R<ISynchronizationDelegate>().Reset();
			Assert.Contains("not conducted yet", OpenSettings());
			Assert.Contains("was completed successfully", Sync());
			Assert.NotEmpty(R<IReportService>().SearchTemplates());
			Assert.NotNull(R<ISecurityService>().GetUser(null, "user1"));
			Assert.True(R<ISynchronizationDelegate>().GetLastSyncInfo(true).Result.IsCompleted);
			_app.Device.Back();
			Logout();
			var json = R<IJsonClient>();
			var url = json.ServerUrl;
			// Binding to port 0 gets a free loopback port, and stopping the listener leaves
			// nothing on it, so login must work from the synced local data alone.
			var closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			json.ServerUrl = "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/";
			closed.Stop();
			try { LoginHome(); }
			finally { json.ServerUrl = url; }
		}

		[Fact]
		public void Sync_ServerUnreachable_LeavesQueuedReportQueued_OnlineSyncSendsIt()
		{
			OpenSettings();
			var template = R<IReportDelegate>().GetTemplates(CurrentUser).Result.Templates.First(t => t.Type == TemplateType.Report);
			var report = new ReportCompleteDto { Template = template, Author = CurrentUser, User = CurrentUser, CreatedDate = DateTime.UtcNow, Status = (int)ReportStatus.Complete };
			var ns = R<INetworkStatus>();
			// While offline the report is still stored locally, the sync fails and the report
			// stays in the queue; finally switches back online.
			ns.SwitchOffline();
			try
			{
				Assert.True(R<IReportDelegate>().Update(report).Result.IsValid);
				Assert.Contains("Last synchronization failed", Sync());
				Assert.Contains(R<IReportService>().GetReportsToBeSynchronized(), r => r.Id == report.Id);
			}
			finally { ns.SwitchOnline(true); }
			Assert.Contains("was completed successfully", Sync());
			Assert.DoesNotContain(R<IReportService>().GetReportsToBeSynchronized(), r => r.Id == report.Id);
			Assert.Equal(report.Id, R<IReportDelegate>().Detail(report.Id).Result.Id);
			_app.Device.Back();
		}

		[Fact]
		public void OnlineSwitch_NoKeepsOnline_YesSyncsAndGoesOffline_TapAgainGoesOnline()
		{
			OpenSettings();
			var ns = R<INetworkStatus>();
			// The first tap only asks; answering no leaves the switch on.
			Assert.Contains("switch to offline mode", _app.Device.Tap("swOnline"));
			Assert.Contains("[x] \"Online\"", _app.Device.Answer("no"));
			_app.Device.Tap("swOnline");
			_app.Device.Answer("yes");
			Assert.Contains("[ ] \"Online\"", Until(s => !ns.IsConnected));
			_app.Device.Tap("swOnline");
			Assert.Contains("[x] \"Online\"", Until(s => ns.IsConnected));
			_app.Device.Back();
		}

		[Fact]
		public void ClearCache_CompactsDatabaseAndKeepsData()
		{
			OpenSettings();
			R<IReportDelegate>().GetTemplates(CurrentUser).Wait();
			var count = R<IReportService>().SearchTemplates().Count;
			var screen = _app.Device.Tap("Clear cache");
			Assert.DoesNotContain("-- dialog", screen);
			using (var scope = new DBTransactionScope())
				Assert.Equal(0, scope.GetOpenConnection().ExecuteScalar<int>("PRAGMA freelist_count"));
			Assert.Equal(count, R<IReportService>().SearchTemplates().Count);
			_app.Device.Back();
		}

		[Fact]
		public void Reset_Confirmed_WipesLocalDataAndShowsLogin()
		{
			OpenSettings();
			R<IReportDelegate>().GetTemplates(CurrentUser).Wait();
			Assert.Contains("All local data will be deleted", _app.Device.Tap("Reset"));
			_app.Device.Answer("yes");
			Until(s => s.Contains("== LoginView"));
			Assert.Empty(R<IReportService>().SearchTemplates());
			// Reset also removes the synced users, so the manager is no longer found locally.
			Assert.Null(R<ISecurityService>().GetUser(null, "manager"));
			Assert.Null(R<ISynchronizationDelegate>().GetLastSyncInfo().Result);
		}

		[Fact]
		public void TermsAndPrivacy_OpenTheLocalPages()
		{
			OpenSettings();
			// Each button must open its page from the app's asset folder, and the same file must
			// exist in the test output's Assets folder.
			foreach (var (button, page) in new[] { ("Terms and conditions", "terms_and_conditions.html"), ("Privacy policy", "privacy_policy.html") })
			{
				Assert.Contains("file:///android_asset/" + page, _app.Device.Tap(button));
				Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, "Assets", page)));
				_app.Device.Back();
			}
			_app.Device.Back();
		}
	}
}
