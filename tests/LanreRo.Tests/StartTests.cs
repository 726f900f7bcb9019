using LanreRo.Core.ViewModels.Login;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform;
using LanreRo.Droid.Views.Login;
using Xunit;

namespace LanreRo.Tests
{
	[Collection("App")]
	public class StartTests
	{
		readonly AppFixture _app;
		public StartTests(AppFixture app) { _app = app; }

		[Fact]
		public void Start_ReachesLoginAndTypedTextReachesViewModel()
		{
			_app.ToLogin();
			_app.Device.Type("txt_username_login", "someone");
			var login = (LoginView)Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
			Assert.Equal("someone", login.ViewModel.Username);
		}
	}
}
