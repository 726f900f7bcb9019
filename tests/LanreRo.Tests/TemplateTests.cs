/*
 * Walks the template viewer from the home screen: categories, skills and skill levels, the
 * end-of-records message, then switching to the second template and logging out with no dialog
 * left.
 */
using System.Threading;
using Xunit;

namespace LanreRo.Tests
{
	[Collection("App")]
	public class TemplateTests
	{
		readonly AppFixture _app;
		public TemplateTests(AppFixture app) { _app = app; }

		[Fact]
		public void Templates_CategorySkillLevelsAndEndOfRecords()
		{
			var d = _app.Device;
			if (!d.Screen().Contains("Hi Mary"))
			{
				if (d.Screen().Contains("== HomeView")) { d.Menu("mnu_logout"); d.Answer("yes"); }
				_app.Login();
				// Polls up to 100 times 100 ms for the home greeting after login.
				for (int i = 0; i < 100 && !d.Screen().Contains("Hi Mary"); i++) Thread.Sleep(100);
			}
			d.Tap("ivViewTemplate");
			Assert.Contains("#1 TextView \"Merchandising\"", d.Wait(10000));
			Assert.Contains("#1 TextView \"Prices are visible\"", d.Tap("lvCategory", 1));
			var screen = d.Tap("lvSkill", 1);
			Assert.Contains("TextView \"Merchandising\"\n  TextView \"Prices are visible\"\n  [llSkill] LinearLayout\n    TextView \"No\"\n    TextView \"Yes\"", screen);
			Assert.Contains("There are no more records", d.Tap("Next"));
			d.Answer("ok");
			d.Back();
			d.Back();
			// Picks the second template on the home screen, so the viewer opens with it selected.
			d.Pick("spTemplate", 1);
			d.Back();
			d.Tap("ivViewTemplate");
			Assert.Contains("selected #1 \"Customer survey\"", d.Wait(10000));
			Assert.Contains("== HomeView", d.Back());
			d.Menu("mnu_logout");
			screen = d.Answer("yes");
			Assert.Contains("== LoginView", screen);
			Assert.DoesNotContain("-- dialog", screen);
		}
	}
}
