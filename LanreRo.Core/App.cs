/*
 * Runs the app's startup sequence. It installs the dependency resolver and hooks up the event
 * handler, registers the constants and configurator, and applies the configured bindings. It then
 * registers the schema migrations and runs them, and sets up exception policies, localization and
 * dialogs. Finally it makes the login screen the start view. Order matters: the resolver must
 * exist before anything is resolved, and the migrations must be registered before the migrator
 * runs them.
 */
using MvvmCross.Platform;
using Calnetro.Core;
using Calnetro.Core.Configuration;
using Calnetro.Core.Core;
using Calnetro.Core.Core.DbSupport;
using LanreRo.Core.ViewModels.Login;
using LanreRo.Core.ExceptionHandling;
using MvvmCross.Localization;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Plugins.JsonLocalization;
using MvvmCross.Core.ViewModels;
using Calnetro.Core.CommonBusiness;
using Calnetro.Core.Cross.File.Contract;
using Acr.UserDialogs;
using static Calnetro.Core.Core.Resolver;

namespace LanreRo.Core
{
	public class App : MvvmCross.Core.ViewModels.MvxApplication
	{
	    public override void Initialize()
		{
		    ///////START OF CORE INIT PART
		    CurrentResolver = new MvvmCrossDependencyResolver();
            CalnetroEventHandler.CurrentHandler = CurrentResolver.Resolve<ICalnetroEventHandler>();
		    Mvx.LazyConstructAndRegisterSingleton<IAppConstants, LanreRoConstants>();
		    Mvx.LazyConstructAndRegisterSingleton<IConfigurator, XmlConfigurator>();
		    // The configurator is built on demand here, because its registration is lazy.
		    CurrentResolver.Resolve<IConfigurator>().ConfigureBindings();
			// The constructor does all the work by adding each version step to the shared
			// migrator, so the instance itself is discarded.
			new Core.DbSupport.Schema();
			Migrator.Instance.DoIt();
			///////END OF CORE INIT PART

		    LanreRo.Core.ExceptionHandling.Configuration.Configure();
			InitializeLanguage();

			Mvx.RegisterSingleton<IUserDialogs>(() => UserDialogs.Instance);

            // življenje počinje od login ekrana
			this.RegisterAppStart<LoginViewModel>();
		}

		/// <summary>
		/// Registers one builder both as the text provider builder and through its text provider,
		/// so the two registrations share the same provider.
		/// </summary>
		private void InitializeLanguage()
		{
			var provideBuilder = new TextProviderBuilder();
			Mvx.RegisterSingleton<IMvxTextProviderBuilder>(provideBuilder);
			Mvx.RegisterSingleton<IMvxTextProvider>(provideBuilder.TextProvider);
		}
	}
}
