// Stand-in replacement for MvvmCross's Android part: the setup base (IoC basics, plugin bootstraps, value converters, app
// creation), the Android globals/top activity/main-thread services, the Android resource loader and the Android dialogs
// of Acr.UserDialogs. Written from this project's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using MvvmCross.Binding;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Platform.Droid
{
	public interface IMvxAndroidGlobals
	{
		Context ApplicationContext { get; }
	}
}

namespace MvvmCross.Platform.Droid.Platform
{
	public interface IMvxAndroidCurrentTopActivity
	{
		Activity Activity { get; }
	}
}

namespace MvvmCross.Droid.Platform
{
	/// <summary>
	/// The app's Setup derives from this. Initialize registers the Android services, runs the plugin bootstraps and registers
	/// the value converters found in the app assemblies, then creates the app (CreateApp) and calls its Initialize.
	/// </summary>
	public abstract class MvxAndroidSetup : IMvxAndroidGlobals, IMvxAndroidCurrentTopActivity, IMvxMainThreadDispatcher
	{
		protected MvxAndroidSetup(Context applicationContext) { ApplicationContext = applicationContext; }

		public Context ApplicationContext { get; }

		public Activity Activity => ActivityStack.Activities.LastOrDefault(a => !a.IsFinishing);

		protected abstract MvxApplication CreateApp();
		protected virtual IMvxTrace CreateDebugTrace() => new MvxDebugTrace();
		protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter();
		protected virtual void InitializeFirstChance() { }
		protected virtual void InitializeLastChance() { }

		public virtual void Initialize()
		{
			Mvx.RegisterSingleton<IMvxTrace>(CreateDebugTrace());
			Mvx.RegisterSingleton<IMvxAndroidGlobals>(this);
			Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(this);
			Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(this);
			var presenter = CreateViewPresenter();
			Mvx.RegisterSingleton<IMvxViewPresenter>(presenter);
			Mvx.RegisterSingleton<IMvxAndroidViewPresenter>(presenter);
			Acr.UserDialogs.UserDialogs.Instance = new Acr.UserDialogs.AndroidUserDialogs();
			MvvmCross.Plugins.File.MvxFileStore.BasePath = ApplicationContext.FilesDir.Path;
			InitializeFirstChance();
			var assemblies = AppAssemblies().ToList();
			var loaders = new HashSet<Type>();
			foreach (var type in assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsAbstract && BootstrapLoader(t) != null))
				if (loaders.Add(BootstrapLoader(type)))
					type.GetMethod("Run").Invoke(Activator.CreateInstance(type), null);
			MvxValueConverterRegistry.RegisterFrom(assemblies);
			var app = CreateApp();
			app.Initialize();
			InitializeLastChance();
		}

		static Type BootstrapLoader(Type type)
		{
			for (var b = type.BaseType; b != null; b = b.BaseType)
				if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(MvxPluginBootstrapAction<>)) return b.GetGenericArguments()[0];
			return null;
		}

		/// <summary>Runs UI work on the Android UI thread; like MvvmCross, an exception there is traced rather than thrown.</summary>
		public bool RequestMainThreadAction(Action action)
		{
			Action masked = () =>
			{
				try { action(); }
				catch (Exception e) { Android.Util.Log.Error("MvvmCross", "Exception masked during UI thread action: " + e); }
			};
			if (Android.OS.UiThread.IsCurrent) masked(); else Android.OS.UiThread.Post(masked);
			return true;
		}

		static List<Assembly> _appAssemblies;

		/// <summary>The app's own assemblies: those in the program folder that use MvvmCross (not the stubs, not test assemblies).</summary>
		public static IEnumerable<Assembly> AppAssemblies()
		{
			lock (typeof(MvxAndroidSetup))
				return _appAssemblies ??= Directory.GetFiles(AppContext.BaseDirectory, "*.dll").Where(UsesMvvmCross).Select(Assembly.LoadFrom).ToList();
		}

		static bool UsesMvvmCross(string file)
		{
			using (var stream = File.OpenRead(file))
			using (var pe = new PEReader(stream))
			{
				if (!pe.HasMetadata) return false;
				var md = pe.GetMetadataReader();
				if (!md.IsAssembly || md.GetString(md.GetAssemblyDefinition().Name).StartsWith("Stubs.")) return false;
				var references = md.AssemblyReferences.Select(h => md.GetString(md.GetAssemblyReference(h).Name)).ToList();
				return references.Any(n => n == "Stubs.Portable" || n == "Stubs.Droid") && !references.Any(n => n.StartsWith("xunit"));
			}
		}
	}

	/// <summary>Finds the app's class named Setup (deriving MvxAndroidSetup), constructs it with the application context and initializes it once.</summary>
	public static class MvxAndroidSetupSingleton
	{
		static readonly object _lock = new object();

		public static MvxAndroidSetup Setup { get; private set; }

		public static void EnsureInitialized(Context applicationContext, Assembly appAssembly)
		{
			lock (_lock)
			{
				if (Setup != null) return;
				var type = new[] { appAssembly }.Concat(MvxAndroidSetup.AppAssemblies()).SelectMany(a => a.GetTypes())
					.FirstOrDefault(t => t.Name == "Setup" && !t.IsAbstract && typeof(MvxAndroidSetup).IsAssignableFrom(t))
					?? throw new InvalidOperationException("No class named Setup deriving from MvxAndroidSetup was found");
				var setup = (MvxAndroidSetup)Activator.CreateInstance(type, applicationContext);
				setup.Initialize();
				Setup = setup;
			}
		}
	}

	/// <summary>The default trace: lines go to the Android log.</summary>
	public class MvxDebugTrace : IMvxTrace
	{
		public void Trace(MvxTraceLevel level, string tag, Func<string> message) => Trace(level, tag, message());
		public void Trace(MvxTraceLevel level, string tag, string message) => Android.Util.Log.Info(tag, level + ": " + message);
		public void Trace(MvxTraceLevel level, string tag, string message, params object[] args) => Trace(level, tag, string.Format(message, args));
	}

}

namespace MvvmCross.Plugins.ResourceLoader
{
	/// <summary>The ResourceLoader plugin on Android: its loader (named by the app's bootstrap) registers the assets reader.</summary>
	public class PluginLoader : MvxPluginLoader
	{
		public override void EnsureLoaded() => RegisterDefault<IMvxResourceLoader, MvxAndroidResourceLoader>();
	}

	/// <summary>Reads the app's Android assets.</summary>
	public class MvxAndroidResourceLoader : IMvxResourceLoader
	{
		public string GetTextResource(string resourcePath)
		{
			using (var reader = new StreamReader(Application.Context.Assets.Open(resourcePath)))
				return reader.ReadToEnd();
		}
	}
}

namespace Acr.UserDialogs
{
	/// <summary>The Android dialogs: an AlertDialog on the current activity, built on the UI thread; the tasks end when the user answers.</summary>
	public class AndroidUserDialogs : IUserDialogs
	{
		static void Show(string message, string title, string okText, string cancelText, Action<bool> answered) => MvxUiThread.Run(() =>
		{
			var builder = new AlertDialog.Builder(MvvmCross.Platform.Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity);
			builder.SetCancelable(false);
			if (title != null) builder.SetTitle(title);
			builder.SetMessage(message);
			builder.SetPositiveButton(okText ?? "OK", (s, e) => answered(true));
			if (cancelText != null) builder.SetNegativeButton(cancelText, (s, e) => answered(false));
			builder.Create().Show();
		});

		public void Alert(string message, string title = null, string okText = null) => Show(message, title, okText, null, ok => { });

		public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
		{
			var done = new TaskCompletionSource<bool>();
			Show(message, title, okText, null, ok => done.TrySetResult(ok));
			return done.Task;
		}

		public void Confirm(ConfirmConfig config) => Show(config.Message, config.Title, config.OkText, config.CancelText ?? "Cancel", ok => config.OnAction?.Invoke(ok));

		public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
		{
			var done = new TaskCompletionSource<bool>();
			Show(message, title, okText, cancelText ?? "Cancel", ok => done.TrySetResult(ok));
			return done.Task;
		}
	}
}
