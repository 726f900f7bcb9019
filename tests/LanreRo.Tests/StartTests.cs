/*
 * Checks that startup reaches the login screen with typed text bound to its view model, and that
 * XmlConfigurator goes on applying bindings after an entry that fails.
 */
using LanreRo.Core.ViewModels.Login;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform;
using LanreRo.Droid.Views.Login;
using Calnetro.Core.Configuration;
using Calnetro.Core.Network;
using MvvmCross.Platform.Platform;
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

		public interface IProbe { }
		public class Probe : IProbe { }
		/// <summary>
		/// A resource loader that returns its fixed Text, so the configuration comes from the
		/// string below.
		/// </summary>
		class Xml : IMvxResourceLoader { public string Text; public string GetTextResource(string path) => Text; }

		[Fact]
		public void Config_BadEntry_LaterEntriesStillApply()
		{
			// The first binding is the entry the test treats as bad; the second binds the nested
			// IProbe to Probe and must still apply.
			var conf = new XmlConfigurator(new Xml { Text = "<configuration><bindings>"
				+ "<bind service=\"LanreRo.Core.Location.ILocationService\" to=\"LanreRo.Core.Location.LocationService\"/>"
				+ $"<bind service=\"{typeof(IProbe).AssemblyQualifiedName}\" to=\"{typeof(Probe).AssemblyQualifiedName}\"/>"
				+ "</bindings><objects><Calnetro.Core.Network.JsonClient><property name=\"Url\"><value>http://a/</value></property>"
				+ "<property name=\"ServerUrl\"><value>http://b/</value></property></Calnetro.Core.Network.JsonClient></objects></configuration>" });
			conf.ConfigureBindings();
			Assert.True(Mvx.CanResolve<IProbe>());
			Assert.Equal("http://b/", new JsonClient(conf).ServerUrl);
		}
	}
}
