/*
 * Tests the new-report flow. Each instance sets the device location, logs in afresh and opens the
 * new-report screen. Dispose returns to login and deletes the stored report draft. A random store
 * name per instance lets Find pick out this test's report among those earlier tests left on the
 * server or device. Fill walks the Store visit template page by page to its last page, where
 * tapping Continue submits either to the server or, offline, into the local sync queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.OS;
using Calnetro.Core.CommonBusiness.Dao.Contract;
using Calnetro.Core.Network;
using LanreRo.Core.Report.Contract;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.ViewModels.Login;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using Xunit;

namespace LanreRo.Tests
{
	[Collection("App")]
	public class NewReportTests : IDisposable
	{
		readonly AppFixture _app;
		AndroidHost.Device D => _app.Device;
		/// <summary>
		/// Eight hex characters of a new Guid, so Single in Find matches exactly one report.
		/// </summary>
		readonly string _store = "Shop " + Guid.NewGuid().ToString("N").Substring(0, 8);

		public NewReportTests(AppFixture app)
		{
			_app = app;
			// The GPS tag step in Fill waits for these coordinates, shown as "6.52,3.38".
			Stubs.DeviceSettings.Set("Latitude", "6.52");
			Stubs.DeviceSettings.Set("Longitude", "3.38");
			_app.ToLogin();
			_app.Login();
			// Waits until the user list of the new-report screen has loaded.
			_app.Until("UCHE USER", D.Tap("ivNewReport"));
		}

		/// <summary>Leaves the report screens for the login screen (clearing the task, as after the session ends) and drops
		/// the draft that the report screen keeps of an unfinished report, which the next report screen would restore.</summary>
		public void Dispose()
		{
			UiThread.Run(() => Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(LoginViewModel))));
			_app.Until("== LoginView");
			Mvx.Resolve<ISysInfoDao>().Delete("report");
		}

		/// <summary>Reads until the read finds what it looks for.</summary>
		static T Eventually<T>(Func<T> read)
		{
			// Single throws InvalidOperationException on no match or on several matches. The
			// filter retries such failures for i from 0 to 49, sleeping 200 ms each time (about 10
			// s), and lets the 51st failure through.
			for (int i = 0; ; i++)
				try { return read(); }
				catch (InvalidOperationException) when (i < 50) { Thread.Sleep(200); }
		}

		string OpenStoreVisit()
		{
			// Picks the second user entry, which the template-choice test shows is needed before
			// Next opens the report.
			D.Pick("spSelectUser", 1);
			return _app.Until("Store name", D.Tap("Next"));
		}

		/// <summary>Fills the Store visit report up to its last page (score 7.5 of 9), meeting the checks on the way.</summary>
		void Fill()
		{
			OpenStoreVisit();
			// Continue with the store name still empty is rejected first.
			Assert.Contains("Store name cannot be empty.", D.Tap("btnContinue"));
			D.Answer("ok");
			D.Type("txtFieldValue", _store);
			// The date field opens a dialog that ok accepts.
			D.Tap("txtFieldDate");
			D.Answer("ok");
			D.Tap("Yes");
			D.Tap("btnContinue");
			_app.Until("6.52,3.38", D.Tap("btnFieldGpsTag"));
			D.Type("txtFieldValue", "3");
			D.Tap("btnContinue");
			// A choice page refuses Continue until an option is tapped.
			Assert.Contains("Please select an option.", D.Tap("btnContinue"));
			D.Answer("ok");
			foreach (var level in new[] { "Meets", "Exceeds", "Meets", "Yes" })
			{
				D.Tap(level);
				D.Tap("btnContinue");
			}
			// Typing on the last page brings up SUBMIT; the callers then submit with Continue.
			Assert.Contains("SUBMIT", D.Type("txtFieldValue", "Train the staff"));
		}

		ReportCompleteDto Find(IEnumerable<ReportCompleteDto> reports)
			=> reports.Single(r => r.Template.Groups.SelectMany(g => g.Fields).Any(f => f.Value == _store));

		[Fact]
		public void NextWithoutChoice_Alerts_NextWithTemplateAndUser_OpensReport()
		{
			Assert.Contains("Please Select a User", D.Tap("Next"));
			D.Answer("ok");
			// Template index 0 counts as no template.
			D.Pick("spSelectTemplate", 0);
			Assert.Contains("Please Select a Template", D.Tap("Next"));
			D.Answer("ok");
			// Template index 2 hides the user spinner, and index 1 brings it back for
			// OpenStoreVisit.
			Assert.DoesNotContain("spSelectUser", D.Pick("spSelectTemplate", 2));
			D.Pick("spSelectTemplate", 1);
			var screen = OpenStoreVisit();
			Assert.Contains("== ReportView", screen);
			Assert.Contains("Store name *", screen);
			Assert.Contains("== ReportUserView", D.Back());
		}

		[Fact]
		public void Constraints_ShowAndRequireFieldsAsValuesChange()
		{
			OpenStoreVisit();
			Assert.DoesNotContain("Reason the store was closed", D.Screen());
			// No makes the reason field appear and required, and Yes hides it again.
			Assert.Contains("Reason the store was closed *", D.Tap("No"));
			D.Type("txtFieldValue", "Corner shop");
			D.Tap("txtFieldDate");
			D.Answer("ok");
			Assert.Contains("Reason the store was closed cannot be empty.", D.Tap("btnContinue"));
			D.Answer("ok");
			Assert.DoesNotContain("Reason the store was closed", D.Tap("Yes"));
			D.Tap("btnContinue");
			// A value of 8 shows the shift leader field and 5 hides it.
			Assert.Contains("Name of the shift leader", D.Type("txtFieldValue", "8"));
			Assert.DoesNotContain("Name of the shift leader", D.Type("txtFieldValue", "5"));
		}

		[Fact]
		public void Submit_ServerStoresTheScoredReportForTheUser()
		{
			Fill();
			D.Tap("btnContinue");
			// The report list is read through the app's report delegate, retried until the
			// server's answer holds this test's store.
			var report = Eventually(() => Find(Mvx.Resolve<IReportDelegate>().List().GetAwaiter().GetResult().Reports));
			// The report must carry this fixed user id from the server's data.
			Assert.Equal(new Guid("10000000-0000-0000-0000-000000000002"), report.User.Id);
			Assert.Equal(7.5f, report.Score);
			Assert.Equal(9f, report.MaxScore);
		}

		[Fact]
		public void SubmitOffline_StoresTheReportLocallyQueuedWithTheAppsScore()
		{
			Fill();
			var network = Mvx.Resolve<INetworkStatus>();
			// Offline, the submit queues the report locally, and the finally switches back online
			// for later tests.
			network.SwitchOffline();
			try
			{
				D.Tap("btnContinue");
				var report = Eventually(() => Find(Mvx.Resolve<IReportService>().GetReportsToBeSynchronized()));
				Assert.Equal(7.5f, report.Score);
				Assert.Equal(9f, report.MaxScore);
			}
			finally
			{
				network.SwitchOnline();
			}
		}
	}
}
