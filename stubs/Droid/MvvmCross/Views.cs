// Stand-in replacement for MvvmCross's Android part: binding contexts and inflation, activities and dialog fragments with
// view models, the view presenter and the splash screen. Written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace MvvmCross.Binding.Droid.BindingContext
{
	public interface IMvxLayoutInflaterHolder
	{
		LayoutInflater LayoutInflater { get; }
	}

	public interface IMvxAndroidBindingContext : IMvxBindingContext
	{
		IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }
		View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
	}

	/// <summary>Inflates layouts and binds their local:MvxBind / local:MvxLang attributes to its data context.</summary>
	public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
	{
		public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null) : base(source)
		{
			Context = droidContext;
			LayoutInflaterHolder = layoutInflaterHolder;
		}

		public Context Context { get; }
		public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }

		/// <summary>Inflates the layout and binds the local:MvxBind and local:MvxLang attributes of its views to this context.</summary>
		public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
		{
			var inflater = LayoutInflaterHolder.LayoutInflater;
			var created = new List<(View view, IAttributeSet attrs)>();
			Action<View, IAttributeSet> collect = (v, a) => created.Add((v, a));
			inflater.ViewCreated += collect;
			View result;
			try { result = inflater.Inflate(resourceId, viewGroup, attachToRoot); }
			finally { inflater.ViewCreated -= collect; }
			foreach (var (view, attrs) in created)
			{
				if (attrs.GetAttributeValue(null, "MvxBind") is string bind)
					foreach (var d in MvxBindingDescription.Parse(bind)) AddBinding(view, d);
				if (attrs.GetAttributeValue(null, "MvxLang") is string lang)
					foreach (var d in MvxBindingDescription.Parse(lang))
						AddBinding(view, new MvxBindingDescription { TargetName = d.TargetName, SourcePath = "TextSource", Converter = MvxValueConverterRegistry.Find("Language"), ConverterParameter = d.SourcePath, Mode = MvxBindingMode.OneWay });
			}
			return result;
		}
	}

	public class MvxSimpleLayoutInflaterHolder : IMvxLayoutInflaterHolder
	{
		public MvxSimpleLayoutInflaterHolder(LayoutInflater layoutInflater) { LayoutInflater = layoutInflater; }
		public LayoutInflater LayoutInflater { get; }
	}

	public static class MvxBindingContextOwnerExtensions
	{
		public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
			=> BindingInflate(owner, resourceId, viewGroup, viewGroup != null);

		public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
			=> ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup, attachToRoot);
	}
}

namespace MvvmCross.Droid.Views
{
	/// <summary>Carries a view-model request to the activity that an Intent starts (the Intent holds a key into this registry).</summary>
	public static class MvxIntentRequests
	{
		const string ExtraKey = "MvxLaunchData";
		static readonly Dictionary<string, MvxViewModelRequest> _requests = new Dictionary<string, MvxViewModelRequest>();

		public static void Put(Intent intent, MvxViewModelRequest request)
		{
			var key = Guid.NewGuid().ToString("N");
			lock (_requests) _requests[key] = request;
			intent.PutExtra(ExtraKey, key);
		}

		public static MvxViewModelRequest Get(Intent intent)
		{
			var key = intent?.GetStringExtra(ExtraKey);
			lock (_requests) return key != null && _requests.TryGetValue(key, out var r) ? r : null;
		}

		public static void Remove(Intent intent)
		{
			var key = intent?.GetStringExtra(ExtraKey);
			if (key != null) lock (_requests) _requests.Remove(key);
		}
	}

	public interface IMvxAndroidViewPresenter : IMvxViewPresenter
	{
	}

	/// <summary>Shows a view model by starting the activity whose MvxAppCompatActivity&lt;T&gt; argument is the view model type.</summary>
	public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
	{
		static readonly Dictionary<Type, Type> _views = new Dictionary<Type, Type>();

		protected Activity Activity => Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

		public virtual void Show(MvxViewModelRequest request)
		{
			var context = (Context)Activity ?? Application.Context;
			var intent = new Intent(context, GetViewType(request.ViewModelType));
			if (context == Application.Context) intent.AddFlags(ActivityFlags.NewTask);
			MvxIntentRequests.Put(intent, request);
			context.StartActivity(intent);
		}

		public virtual void Close(IMvxViewModel viewModel)
		{
			var activity = ActivityStack.Activities.Reverse().OfType<IMvxViewModelOwner>().FirstOrDefault(a => a.ViewModel == viewModel && !((Activity)a).IsFinishing);
			if (activity != null) { ((Activity)activity).Finish(); return; }
			var fragment = MvvmCross.Droid.Support.V4.MvxDialogFragment.Shown.LastOrDefault(f => f.ViewModel == viewModel);
			if (fragment != null) fragment.Dismiss();
		}

		/// <summary>
		/// Only concrete activities that derive from MvxAppCompatActivity&lt;T&gt; are mapped here,
		/// keyed by T, and a view model with no such activity throws KeyNotFoundException.
		/// MvvmCross's view finder also matches views by the type of their ViewModel property, by
		/// the MvxViewFor attribute and by name convention.
		/// </summary>
		public static Type GetViewType(Type viewModelType)
		{
			lock (_views)
			{
				if (_views.TryGetValue(viewModelType, out var found)) return found;
				foreach (var assembly in MvvmCross.Droid.Platform.MvxAndroidSetup.AppAssemblies())
					foreach (var type in assembly.GetTypes().Where(t => !t.IsAbstract && typeof(Activity).IsAssignableFrom(t)))
						for (var b = type.BaseType; b != null; b = b.BaseType)
							if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(MvvmCross.Droid.Support.V7.AppCompat.MvxAppCompatActivity<>))
							{
								_views[b.GetGenericArguments()[0]] = type;
								break;
							}
				if (_views.TryGetValue(viewModelType, out found)) return found;
			}
			throw new KeyNotFoundException("Could not find view for " + viewModelType.FullName);
		}
	}

	public interface IMvxViewModelOwner
	{
		IMvxViewModel ViewModel { get; }
	}

	/// <summary>The launcher activity: shows its layout, runs the app's Setup in the background, then starts the app.</summary>
	public abstract class MvxSplashScreenActivity : Activity
	{
		readonly int _resourceId;
		bool _resumed, _initialized;

		protected MvxSplashScreenActivity(int resourceId) { _resourceId = resourceId; }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(_resourceId);
			var context = ApplicationContext;
			var appAssembly = GetType().Assembly;
			UiThread.BeginWork();
			System.Threading.Tasks.Task.Run(() => MvvmCross.Droid.Platform.MvxAndroidSetupSingleton.EnsureInitialized(context, appAssembly))
				.ContinueWith(t =>
				{
					RunOnUiThread(() =>
					{
						if (t.Exception != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(t.Exception.InnerException).Throw();
						_initialized = true;
						if (_resumed) TriggerFirstNavigate();
					});
					UiThread.EndWork();
				});
		}

		protected override void OnResume()
		{
			base.OnResume();
			_resumed = true;
			if (_initialized) TriggerFirstNavigate();
		}

		protected override void OnPause()
		{
			_resumed = false;
			base.OnPause();
		}

		protected virtual void TriggerFirstNavigate()
		{
			_initialized = false;
			Mvx.Resolve<IMvxAppStart>().Start();
		}
	}
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
	using MvvmCross.Droid.Views;

	/// <summary>An AppCompat activity with a view model (loaded from the request in its Intent) and a binding context.</summary>
	public class MvxAppCompatActivity : Android.Support.V7.App.AppCompatActivity, IMvxBindingContextOwner, IMvxLayoutInflaterHolder, IMvxViewModelOwner
	{
		public MvxAppCompatActivity() { BindingContext = new MvxAndroidBindingContext(this, this); }

		public IMvxBindingContext BindingContext { get; set; }

		public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }

		public IMvxViewModel ViewModel { get => DataContext as IMvxViewModel; set => DataContext = value; }

		protected virtual Type ViewModelType => null;

		protected override void OnCreate(Bundle bundle)
		{
			MvvmCross.Droid.Platform.MvxAndroidSetupSingleton.EnsureInitialized(ApplicationContext, GetType().Assembly);
			base.OnCreate(bundle);
			if (ViewModel == null)
			{
				var request = MvxIntentRequests.Get(Intent) ?? new MvxViewModelRequest(ViewModelType);
				ViewModel = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
			}
		}

		public override void SetContentView(int layoutResId) => SetContentView(this.BindingInflate(layoutResId, null));

		/// <summary>The destroyed activity's bindings are removed, so its view model no longer drives any view.</summary>
		protected override void OnDestroy()
		{
			BindingContext.ClearAllBindings();
			MvxIntentRequests.Remove(Intent);
			base.OnDestroy();
		}
	}

	public class MvxAppCompatActivity<TViewModel> : MvxAppCompatActivity where TViewModel : class, IMvxViewModel
	{
		protected override Type ViewModelType => typeof(TViewModel);

		public new TViewModel ViewModel { get => (TViewModel)base.ViewModel; set => base.ViewModel = value; }
	}
}

namespace MvvmCross.Droid.Support.V4
{
	using Android.Support.V4.App;
	using MvvmCross.Droid.Views;

	/// <summary>A dialog fragment with a view model and a binding context (BindingInflate binds its layout).</summary>
	public class MvxDialogFragment : DialogFragment, IMvxBindingContextOwner, IMvxLayoutInflaterHolder, IMvxViewModelOwner
	{
		internal static readonly List<MvxDialogFragment> Shown = new List<MvxDialogFragment>();

		public MvxDialogFragment() { BindingContext = new MvxAndroidBindingContext(null, this); }

		public IMvxBindingContext BindingContext { get; set; }

		public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }

		public IMvxViewModel ViewModel { get => DataContext as IMvxViewModel; set => DataContext = value; }

		LayoutInflater IMvxLayoutInflaterHolder.LayoutInflater => Activity.LayoutInflater;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			if (!Shown.Contains(this)) Shown.Add(this);
			return base.OnCreateView(inflater, container, savedInstanceState);
		}

		public override void OnDestroy()
		{
			Shown.Remove(this);
			BindingContext.ClearAllBindings();
			base.OnDestroy();
		}
	}
}

namespace MvvmCross.Droid.Shared.Attributes { internal class NamespaceMarker { } }
