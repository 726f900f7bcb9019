// Stand-ins for the Android-only libraries and services, not the originals: FFImageLoading (downloads URL images),
// Calligraphy (keeps the font config), Firebase Analytics and Microsoft AppCenter (print to the console), Plugin.CurrentActivity,
// Xamarin.Controls (namespace), and Mono's System.Runtime.Remoting.Messaging.CallContext.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Runtime;

namespace FFImageLoading
{
	public partial interface IImageService { Work.TaskParameter LoadUrl(string url, TimeSpan? cacheDuration = null); Work.TaskParameter LoadFile(string filepath); Work.TaskParameter LoadCompiledResource(string resourceName); }
	public partial class ImageService : IImageService
	{
		public static IImageService Instance { get; } = new ImageService();
		/// <summary>
		/// The cacheDuration argument is ignored here, while in FFImageLoading it sets how long the
		/// image stays in the disk cache.
		/// </summary>
		public Work.TaskParameter LoadUrl(string url, TimeSpan? cacheDuration = null) => new Work.TaskParameter(url, Work.ImageSource.Url);
		public Work.TaskParameter LoadFile(string filepath) => new Work.TaskParameter(filepath, Work.ImageSource.Filepath);
		public Work.TaskParameter LoadCompiledResource(string resourceName) => new Work.TaskParameter(resourceName, Work.ImageSource.CompiledResource);
	}
	public static partial class TaskParameterExtensions
	{
		static readonly System.Net.Http.HttpClient _http = new System.Net.Http.HttpClient();

		/// <summary>Keeps the address on the view and, for a URL, downloads the image in the background (with the retries asked for) and shows it.</summary>
		public static void Into(this Work.TaskParameter parameters, Views.ImageViewAsync imageView)
		{
			imageView.Source = parameters;
			// Only URL sources are ever loaded in this stub, and the loading and error
			// placeholders are recorded but never shown. FFImageLoading also loads files and
			// compiled resources and displays the placeholders.
			if (parameters.Source != Work.ImageSource.Url) return;
			Android.OS.UiThread.BeginWork();
			System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					for (int i = 0; ; i++)
						try
						{
							var bytes = await _http.GetByteArrayAsync(parameters.Path);
							var bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
							Android.OS.UiThread.Post(() => { if (imageView.Source == parameters) imageView.SetImageBitmap(bitmap); });
							return;
						}
						catch (Exception) when (i < parameters.RetryCount) { await System.Threading.Tasks.Task.Delay(parameters.RetryDelayMs); }
				}
				catch (Exception e) { Console.Error.WriteLine("[ffimageloading] " + parameters.Path + ": " + e.Message); }
				finally { Android.OS.UiThread.EndWork(); }
			});
		}
	}
}
namespace FFImageLoading.Work
{
	public enum ImageSource { Filepath, Url, ApplicationBundle, CompiledResource, Stream }
	public partial class TaskParameter
	{
		public TaskParameter(string path, ImageSource source) { Path = path; Source = source; }
		public string Path { get; }
		public ImageSource Source { get; }
		public string LoadingPlaceholderPath { get; private set; }
		public string ErrorPlaceholderPath { get; private set; }
		public int RetryCount { get; private set; }
		public int RetryDelayMs { get; private set; }
		public TaskParameter LoadingPlaceholder(string path, ImageSource source = ImageSource.Filepath) { LoadingPlaceholderPath = path; return this; }
		public TaskParameter ErrorPlaceholder(string path, ImageSource source = ImageSource.Filepath) { ErrorPlaceholderPath = path; return this; }
		public TaskParameter Retry(int retryCount = 0, int millisecondDelay = 0) { RetryCount = retryCount; RetryDelayMs = millisecondDelay; return this; }
		public override string ToString() => Path;
	}
}
namespace FFImageLoading.Views
{
	public partial class ImageViewAsync : Android.Widget.ImageView
	{
		public ImageViewAsync(Context context) : base(context) { }
		public ImageViewAsync(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
		public bool ScaleToFit { get; set; }
		/// <summary>The image last loaded into this view.</summary>
		public Work.TaskParameter Source { get; set; }
	}
}

namespace Calligraphy
{
	public partial class CalligraphyConfig
	{
		CalligraphyConfig(Builder b) { FontPath = b.FontPath; AttrId = b.AttrId; }
		public string FontPath { get; }
		public int AttrId { get; }
		public static CalligraphyConfig Default { get; private set; }
		public static void InitDefault(CalligraphyConfig config) => Default = config;
		public partial class Builder
		{
			internal string FontPath; internal int AttrId;
			public Builder SetDefaultFontPath(string defaultFontAssetPath) { FontPath = defaultFontAssetPath; return this; }
			public Builder SetFontAttrId(int fontAssetAttrId) { AttrId = fontAssetAttrId; return this; }
			/// <summary>
			/// Does nothing here, while in Calligraphy it turns off the injection of a private
			/// layout factory.
			/// </summary>
			public Builder DisablePrivateFactoryInjection() => this;
			public CalligraphyConfig Build() => new CalligraphyConfig(this);
		}
	}
	public static partial class CalligraphyContextWrapper { public static ContextWrapper Wrap(Context @base) => new ContextWrapper(@base); }
}

namespace Firebase.Analytics
{
	/// <summary>Prints what would be sent to Firebase.</summary>
	public sealed partial class FirebaseAnalytics : Java.Lang.Object
	{
		static readonly FirebaseAnalytics _instance = new FirebaseAnalytics();
		public static FirebaseAnalytics GetInstance(Context context) => _instance;
		public void SetUserId(string id) => Console.WriteLine("[firebase] user id: " + id);
		public void SetUserProperty(string name, string value) => Console.WriteLine("[firebase] user property " + name + " = " + value);
		public void LogEvent(string name, Android.OS.Bundle parameters) => Console.WriteLine("[firebase] event " + name + " " + parameters);
	}
}

namespace Microsoft.AppCenter
{
	public static partial class AppCenter { public static void Start(string appSecret, params Type[] services) => Console.WriteLine("[appcenter] started"); }
}
namespace Microsoft.AppCenter.Crashes
{
	/// <summary>Prints reported errors to the console.</summary>
	public partial class Crashes
	{
		public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
		{
			Console.WriteLine("[appcenter] error: " + exception);
			if (properties != null) foreach (var p in properties) Console.WriteLine("[appcenter]   " + p.Key + " = " + p.Value);
		}
	}
}
namespace Microsoft.AppCenter.Analytics
{
	public partial class Analytics
	{
		public static void TrackEvent(string name, IDictionary<string, string> properties = null) => Console.WriteLine("[appcenter] event " + name + (properties == null ? "" : " " + string.Join(", ", properties)));
	}
}

namespace Plugin.CurrentActivity
{
	public partial interface ICurrentActivity { Android.App.Activity Activity { get; set; } }
	public static partial class CrossCurrentActivity
	{
		/// <summary>
		/// In this stub, Activity holds only what callers assign. Plugin.CurrentActivity, once
		/// initialised with the application, updates it by itself from activity lifecycle
		/// callbacks.
		/// </summary>
		public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
		sealed class CurrentActivityImplementation : ICurrentActivity { public Android.App.Activity Activity { get; set; } }
	}
}

namespace Xamarin.Controls { public partial class SignaturePadView : Android.Widget.RelativeLayout { public SignaturePadView(Context context) : base(context) { } } }

namespace System.Runtime.Remoting.Messaging
{
	/// <summary>Logical call context data (flows with async calls), as Mono's class library has it, kept in AsyncLocal slots.</summary>
	public static partial class CallContext
	{
		static readonly ConcurrentDictionary<string, AsyncLocal<object>> _slots = new ConcurrentDictionary<string, AsyncLocal<object>>();
		public static object LogicalGetData(string name) => _slots.TryGetValue(name, out var slot) ? slot.Value : null;
		public static void LogicalSetData(string name, object data) => _slots.GetOrAdd(name, _ => new AsyncLocal<object>()).Value = data;
		public static object GetData(string name) => LogicalGetData(name);
		public static void SetData(string name, object data) => LogicalSetData(name, data);
		public static void FreeNamedDataSlot(string name) { if (_slots.TryGetValue(name, out var slot)) slot.Value = null; }
	}
}
