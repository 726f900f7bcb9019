/*
 * Exercises the report list, its summary, category detail, edit, delete and the form draft on the
 * device. ListWithNewReport logs the manager in afresh, stores a complete report through
 * IReportDelegate with fixed store name, visit type and skill levels, and opens the list. Most
 * tests then open that report's summary with OpenSummary and act on the top activity's view model,
 * checking both the screen dump and the delegate's stored data. Until polls because Device.Wait
 * alone does not await background work, and Dispose shows login after every test.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Calnetro.Core.CommonBusiness.Dao.Contract;
using Calnetro.Core.Network;
using Calnetro.Core.Session;
using LanreRo.Core.Report.Contract;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.Security.Contract.Dto;
using LanreRo.Core.ViewModels.Login;
using LanreRo.Core.ViewModels.Report;
using LanreRo.Droid.Views.Login;
using LanreRo.Droid.Views.Report;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using Xunit;

namespace LanreRo.Tests
{
	/// <summary>Report list (J18), summary (J19), category detail (J20), edit (J21) and delete (J22).</summary>
	[Collection("App")]
	public class ReportListTests : IDisposable
	{
		readonly AppFixture _app;
		public ReportListTests(AppFixture app) { _app = app; }

		/// <summary>Waits until the screen shows the text (background work such as a login is not awaited by Wait alone).</summary>
		string Until(string text)
		{
			// One 1 s wait, then up to 30 more of 500 ms, about 16 s in all; the assert reports
			// the last screen if the text never came.
			var screen = _app.Device.Wait(1000);
			for (int i = 0; i < 30 && !screen.Contains(text); i++) screen = _app.Device.Wait(500);
			Assert.True(screen.Contains(text), screen);
			return screen;
		}

		static void ShowLogin() => UiThread.Run(() => Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(LoginViewModel))));

		public void Dispose() => ShowLogin();

		static object Top => Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

		void Login()
		{
			// Shows login only if another screen is in front, then waits for home.
			if (!(Top is LoginView)) ShowLogin();
			_app.Login();
			Until("== HomeView");
		}

		/// <summary>
		/// Reads the store name from the report's first field group.
		/// </summary>
		static string StoreName(ReportCompleteDto r) => r.Template.Groups[0].Fields.First(f => f.Label == "Store name").Value;

		/// <summary>Logs the manager in afresh, stores a rated report through the app's delegate and opens the report list.</summary>
		ReportCompleteDto ListWithNewReport(TemplateType type = TemplateType.Report)
		{
			Login();
			var reports = Mvx.Resolve<IReportDelegate>();
			var me = BaseAppSession.Current.Get<UserDto>("CurrentUser");
			// Always starts from a Report-type template and only then overwrites Type, so a
			// SkillLevel report has the same fields and skills as a normal one.
			var t = reports.GetTemplates(me).Result.Templates.First(x => x.Type == TemplateType.Report);
			t.Type = type;
			t.Groups[0].Fields.First(f => f.Label == "Store name").Value = "Corner Shop";
			t.Groups[0].Fields.First(f => f.Label == "Visit type").Value = "Planned";
			// Every skill gets its second level (index 1) selected; this fixed choice gives the
			// percent and score the summary test asserts.
			foreach (var s in t.Groups.First(g => g.Type == ReportFieldGroupType.Skill).Categories.SelectMany(c => c.Skills))
				s.SkillLevels[1].Selected = true;
			// The returned report carries the Id the list and summary checks compare against.
			var r = reports.Update(new ReportCompleteDto { Template = t, Author = me, User = me, Status = (int)ReportStatus.Complete }).Result.Report;
			_app.Device.Tap("ivReportList");
			// Waits until the list shows at least its first row.
			Until("#0 LinearLayout");
			return r;
		}

		ReportSummaryViewModel OpenSummary()
		{
			// Row 0 is the newest report, which the list test shows is the one just stored.
			_app.Device.Tap("reportListView", 0);
			Until("TextView \"Score\"");
			return ((ReportSummaryView)Top).ViewModel;
		}

		/// <summary>Runs the summary's DeleteCommand, answers its confirmation and returns the screen once it shows what is expected.</summary>
		string Delete(string answer, string expect)
		{
			var vm = ((ReportSummaryView)Top).ViewModel;
			UiThread.Run(() => vm.DeleteCommand.Execute(null));
			Assert.Contains("Do you really want to delete this report?", _app.Device.Wait(5000));
			var screen = _app.Device.Answer(answer);
			// If the answer's screen already shows the expected text, no further polling is done.
			return screen.Contains(expect) ? screen : Until(expect);
		}

		[Fact]
		public void List_ShowsTodaysReportsWithStatusAndNumber()
		{
			var r = ListWithNewReport();
			var vm = ((ReportListView)Top).ViewModel;
			Assert.Equal(r.Id, vm.ReportList[0].Id);
			var screen = _app.Device.Screen();
			Assert.Contains("#0 LinearLayout\n      TextView \"Store visit assessment\"", screen);
			Assert.Contains($"[txtStatus] TextView \"{r.PercentText}\"\n      [txtNumber] TextView \"{r.ScoreText}\"", screen);
		}

		[Fact]
		public void List_HidesStatusAndNumberOfSkillLevelReports()
		{
			ListWithNewReport(TemplateType.SkillLevel);
			// Splitting at "#1 " keeps only the first row of the dump, which is the new SkillLevel
			// report.
			Assert.DoesNotContain("[txtStatus]", _app.Device.Screen().Split("#1 ")[0]);
		}

		[Fact]
		public void List_RowOfASkillLevelReportReusedForAnotherReport_ShowsStatusAndNumber()
		{
			ListWithNewReport();
			ListWithNewReport(TemplateType.SkillLevel);
			var list = ((ReportListView)Top).FindViewById<MvxListView>(LanreRo.Droid.Resource.Id.reportListView);
			// Row 0 (the SkillLevel report) is built first and passed as the recycled view for row
			// 1 (the normal report), so the hidden status and number must be made visible again.
			var row = UiThread.Run(() => list.Adapter.GetView(1, list.Adapter.GetView(0, null, list), list));
			Assert.Equal(ViewStates.Visible, row.FindViewById<TextView>(LanreRo.Droid.Resource.Id.txtStatus).Visibility);
			Assert.Equal(ViewStates.Visible, row.FindViewById<TextView>(LanreRo.Droid.Resource.Id.txtNumber).Visibility);
		}

		[Fact]
		public void Summary_ShowsScoreFieldsAndCategories_CategoryOpensDetail()
		{
			var r = ListWithNewReport();
			OpenSummary();
			var screen = _app.Device.Screen();
			Assert.Contains($"TextView \"Score\"\n    TextView \"{r.PercentText}\"\n    TextView \"{r.ScoreText}\"\n    TextView \"Visit\"", screen);
			Assert.Contains("TextView \"Store name\"\n    TextView \"Corner Shop\"", screen);
			Assert.Contains("TextView \"Visit date\"", screen); // mandatory, shown though empty
			Assert.DoesNotContain("Arrival time", screen); // optional and empty
			Assert.DoesNotContain("Planned", screen); // drop-downs are left out
			Assert.Contains("TextView \"Selling\"\n        TextView \"66.67 %\"", screen);
			// On the summary, reportListView is the category list; row 0 opens its detail.
			screen = _app.Device.Tap("reportListView", 0);
			Assert.Contains("== ReportSummaryCategoryDetailView", screen);
			Assert.Contains("[toolbarTitle] TextView \"Selling\"", screen);
			Assert.Contains("TextView \"Greets customers\"\n    TextView \"Meets\"\n    TextView \"Most customers are greeted.\"", screen);
		}

		[Fact]
		public void Delete_ConfirmedSendsDeletedState_ListNoLongerShowsIt()
		{
			var r = ListWithNewReport();
			OpenSummary();
			// Answering no keeps the summary open with no dialog left.
			Assert.DoesNotContain("dialog", Delete("no", "== ReportSummaryView"));
			Delete("yes", "== ReportListView");
			var list = ((ReportListView)Top).ViewModel;
			// Polls up to 20 times 250 ms for the list to drop the report.
			for (int i = 0; i < 20 && list.ReportList.Any(x => x.Id == r.Id); i++) _app.Device.Wait(250);
			Assert.DoesNotContain(list.ReportList, x => x.Id == r.Id);
			// The server keeps the report with a Deleted status rather than removing it.
			Assert.Equal((int)ReportStatus.Deleted, Mvx.Resolve<IReportDelegate>().Detail(r.Id).Result.Status);
		}

		[Fact]
		public void Delete_RejectedShowsDeleteFailed_ServerDownShowsConnectionError()
		{
			var r = ListWithNewReport();
			var vm = OpenSummary();
			var json = (JsonClient)Mvx.Resolve<IJsonClient>();
			var url = json.ServerUrl;
			// Pointing the client at a loopback port with no server gives the connection error
			// toast; finally restores the real URL.
			json.ServerUrl = "http://127.0.0.1:1/";
			try { Delete("yes", "toast: Connection error. Please try again."); }
			finally { json.ServerUrl = url; }
			// With the template cleared the delete is refused, so the report stays Complete on the
			// server.
			vm.Report.Template = null;
			Delete("yes", "toast: The report could not be deleted.");
			Assert.Equal((int)ReportStatus.Complete, Mvx.Resolve<IReportDelegate>().Detail(r.Id).Result.Status);
			Assert.Contains("== ReportListView", _app.Device.Back());
		}
	
		[Fact]
		public void Edit_ReopensTheReportsFormWithItsValues()
		{
			var r = ListWithNewReport();
			var vm = OpenSummary();
			UiThread.Run(() => vm.EditCommand.Execute(null));
			Assert.Contains("== ReportView", Until("[txtFieldValue] CalnetroEditText \"Corner Shop\""));
			Assert.Equal(r.Id, ((ReportView)Top).ViewModel.Report.Id);
			_app.Device.Back();
		}

		[Fact]
		public void Draft_KeptWhileTheFormIsPaused()
		{
			Login();
			var drafts = Mvx.Resolve<ISysInfoDao>();
			// Starts without any stored draft, so a later find proves the form stored one.
			drafts.Delete("report");
			_app.Device.Tap("ivNewReport");
			Until("UCHE USER");
			_app.Device.Pick("spSelectUser", 1);
			_app.Device.Tap("Next");
			Until("Store name");
			_app.Device.Type("txtFieldValue", "Corner Shop");
			var form = ((ReportView)Top).ViewModel;
			// Showing another view pauses the form, which stores the draft.
			UiThread.Run(() => Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(ReportListViewModel))));
			Until("== ReportListView");
			Assert.Equal("Corner Shop", StoreName(drafts.Find<ReportCompleteDto>("report")));
			// Going back resumes the form with its values and removes the stored draft.
			Assert.Contains("[txtFieldValue] CalnetroEditText \"Corner Shop\"", _app.Device.Back());
			Assert.Null(drafts.Find<ReportCompleteDto>("report"));
			_app.Device.Type("txtFieldValue", "Corner Shop 2");
			// Typed text reaches the form view model's report directly, not through a draft.
			Assert.Equal("Corner Shop 2", StoreName(form.Report));
			_app.Device.Back();
			// Leaving the form by Back does not store a draft.
			Assert.Null(drafts.Find<ReportCompleteDto>("report"));
		}
	}
}
