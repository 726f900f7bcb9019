/*
 * MvvmCross setup: creates the core App, a debug trace and a presenter chosen by device type.
 * InitializeFirstChance registers the event handler before the base work runs.
 * InitializeLastChance creates the progress display only after the base initialization, resolving
 * the messenger at that point.
 */
using Android.Content;
using Calnetro.Core.Core;
using LanreRo.Droid.Controls.Common;
using LanreRo.Droid.Utilities;
using LanreRo.Droid.Utilities.EventHandler;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;

namespace LanreRo.Droid
{
	/// <summary>
	/// The event handler is registered before the app starts, because App.Initialize resolves it first.
	/// </summary>
	public class Setup : MvxAndroidSetup
	{
		public Setup(Context applicationContext) : base(applicationContext)
		{
		}

		protected override MvxApplication CreateApp()
		{
			return new LanreRo.Core.App();
		}

		protected override IMvxTrace CreateDebugTrace()
		{
			return new DebugTrace();
		}

		protected override IMvxAndroidViewPresenter CreateViewPresenter()
		{
			// Tablets get PadPresenter, every other device PhonePresenter.
			if (Helper.IsTabletDevice())
				return new PadPresenter();
			return new PhonePresenter();
		}

		protected override void InitializeFirstChance()
		{
			Mvx.RegisterSingleton<ICalnetroEventHandler>(new DebugCalnetroEventHandler());
			base.InitializeFirstChance();
		}

		protected override void InitializeLastChance()
		{
			base.InitializeLastChance();
			// Kept in Helper.Progress; the instance holds the messenger subscription to
			// BackgroundActivityMessage.
			Helper.Progress = new CalnetroProgress(Mvx.Resolve<IMvxMessenger>());
		}
	}
}
