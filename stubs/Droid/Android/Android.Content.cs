// Stand-in for the Android OS/device part (Mono.Android Android.Content, .PM, .Res), not the original: contexts, intents,
// package info from the app's manifest, files in a data folder on this machine, resources from the app's Resources/values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
	public partial class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";
		public const string TelephonyService = "phone";
		public const string ConnectivityService = "connectivity";
		public const string LayoutInflaterService = "layout_inflater";
		public const string WindowService = "window";
		public const string LocationService = "location";
		public const string WifiService = "wifi";

		static string DataDir
		{
			get
			{
				var dir = AndroidSettings.Get("DataDir", null) ?? System.IO.Path.Combine(Environment.CurrentDirectory, "lanrero-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		static Java.IO.File Dir(params string[] parts)
		{
			var path = System.IO.Path.Combine(new[] { DataDir }.Concat(parts.Where(p => !string.IsNullOrEmpty(p))).ToArray());
			Directory.CreateDirectory(path);
			return new Java.IO.File(path);
		}

		public virtual Context ApplicationContext => Android.App.Application.Context;
		public virtual string PackageName => Manifest.Package;
		public virtual PM.PackageManager PackageManager => PM.PackageManager.Instance;
		public virtual Res.Resources Resources => Res.Resources.System;
		public virtual Res.AssetManager Assets => Res.AssetManager.Instance;
		public virtual Java.IO.File FilesDir => Dir("files");
		public virtual Java.IO.File CacheDir => Dir("cache");
		public virtual Java.IO.File GetExternalFilesDir(string type) => Dir("external", "files", type);
		public virtual Java.IO.File ExternalCacheDir => Dir("external", "cache");
		public virtual Java.IO.File GetDir(string name, FileCreationMode mode) => Dir("app_" + name);
		public virtual Java.IO.File GetDatabasePath(string name) => new Java.IO.File(Dir("databases"), name);
		/// <summary>
		/// Gives null in this stub, whereas a real Context returns a Theme object.
		/// </summary>
		public virtual Res.Resources.Theme Theme => null;
		public string GetString(int resId) => Resources.GetString(resId);
		public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

		/// <summary>
		/// Only four service names are answered. Window, location and wifi give null here even
		/// though their names are declared above; on a device they return their managers.
		/// </summary>
		public virtual Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case InputMethodService: return Views.InputMethods.InputMethodManager.Instance;
				case TelephonyService: return Telephony.TelephonyManager.Instance;
				case ConnectivityService: return Net.ConnectivityManager.Instance;
				case LayoutInflaterService: return Views.LayoutInflater.From(this);
				default: return null;
			}
		}

		public virtual void StartActivity(Intent intent) => Android.App.ActivityStack.Start(this, intent);
		public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
		public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(System.IO.Path.Combine(Dir("shared_prefs").Path, name + ".json"));
	}

	public enum FileCreationMode { Private = 0, Append = 32768 }

	public partial class ContextWrapper : Context
	{
		public ContextWrapper() { }
		public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
		public Context BaseContext { get; private set; }
		protected virtual void AttachBaseContext(Context @base) { BaseContext = @base; }
	}

	public partial class Intent : Java.Lang.Object
	{
		public Intent() { }
		public Intent(string action) { Action = action; }
		/// <summary>
		/// Only the activity type is stored and the package context is ignored. On Android the
		/// component also records the package.
		/// </summary>
		public Intent(Context packageContext, Type type) { Component = type; }
		public Intent(Intent other) { Action = other.Action; Component = other.Component; Flags = other.Flags; if (other.Extras != null) Extras = new Bundle(other.Extras); }
		public string Action { get; set; }
		/// <summary>The activity class to start.</summary>
		public Type Component { get; set; }
		public ActivityFlags Flags { get; set; }
		public Bundle Extras { get; private set; }
		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
		public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
		public Intent SetClass(Context packageContext, Type type) { Component = type; return this; }
		Bundle E => Extras ??= new Bundle();
		public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
		public Intent PutExtra(string name, int value) { E.PutInt(name, value); return this; }
		public Intent PutExtra(string name, long value) { E.PutLong(name, value); return this; }
		public Intent PutExtra(string name, bool value) { E.PutBoolean(name, value); return this; }
		public Intent PutExtra(string name, double value) { E.PutDouble(name, value); return this; }
		public Intent PutExtra(string name, Bundle value) { E.PutBundle(name, value); return this; }
		public Intent PutExtras(Bundle extras) { E.PutAll(extras); return this; }
		public string GetStringExtra(string name) => Extras?.GetString(name);
		public int GetIntExtra(string name, int defaultValue) => Extras?.GetInt(name, defaultValue) ?? defaultValue;
		public long GetLongExtra(string name, long defaultValue) => Extras?.GetLong(name, defaultValue) ?? defaultValue;
		public bool GetBooleanExtra(string name, bool defaultValue) => Extras?.GetBoolean(name, defaultValue) ?? defaultValue;
		public bool HasExtra(string name) => Extras?.ContainsKey(name) ?? false;
	}

	[Flags]
	public enum ActivityFlags
	{
		NoHistory = 0x40000000, SingleTop = 0x20000000, NewTask = 0x10000000, MultipleTask = 0x08000000, ClearTop = 0x04000000,
		ClearTask = 0x00008000, ReorderToFront = 0x00020000, NoAnimation = 0x00010000, ClearWhenTaskReset = 0x00080000
	}

	public partial interface IDialogInterface : IJavaObject { void Cancel(); void Dismiss(); }
	public partial interface IDialogInterfaceOnDismissListener : IJavaObject { void OnDismiss(IDialogInterface dialog); }
	public partial interface IDialogInterfaceOnCancelListener : IJavaObject { void OnCancel(IDialogInterface dialog); }
	public partial interface IDialogInterfaceOnClickListener : IJavaObject { void OnClick(IDialogInterface dialog, int which); }

	public partial interface ISharedPreferences : IJavaObject
	{
		string GetString(string key, string defValue);
		bool GetBoolean(string key, bool defValue);
		int GetInt(string key, int defValue);
		bool Contains(string key);
		ISharedPreferencesEditor Edit();
	}
	public partial interface ISharedPreferencesEditor : IJavaObject
	{
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor Remove(string key);
		ISharedPreferencesEditor Clear();
		bool Commit();
		void Apply();
	}

	/// <summary>Shared preferences kept as a JSON file in the data folder.</summary>
	sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
	{
		static readonly Dictionary<string, SharedPreferences> _open = new Dictionary<string, SharedPreferences>();
		readonly string _file;
		readonly Dictionary<string, object> _values;
		SharedPreferences(string file)
		{
			_file = file;
			_values = File.Exists(file) ? Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)) : new Dictionary<string, object>();
		}
		public static SharedPreferences Open(string file) { lock (_open) return _open.TryGetValue(file, out var p) ? p : _open[file] = new SharedPreferences(file); }
		/// <summary>
		/// A value of another type is turned into text with ToString here. Android's getString
		/// throws ClassCastException in that case. GetBoolean and GetInt convert through Convert in
		/// the same way.
		/// </summary>
		public string GetString(string key, string defValue) { lock (_values) return _values.TryGetValue(key, out var v) ? v?.ToString() : defValue; }
		public bool GetBoolean(string key, bool defValue) { lock (_values) return _values.TryGetValue(key, out var v) ? Convert.ToBoolean(v) : defValue; }
		public int GetInt(string key, int defValue) { lock (_values) return _values.TryGetValue(key, out var v) ? Convert.ToInt32(v) : defValue; }
		public bool Contains(string key) { lock (_values) return _values.ContainsKey(key); }
		/// <summary>
		/// Returns the preferences object itself, so every Put, Remove or Clear is seen by readers
		/// at once, before Commit. On Android the editor's changes stay pending until commit or
		/// apply.
		/// </summary>
		public ISharedPreferencesEditor Edit() => this;
		ISharedPreferencesEditor Put(string key, object value) { lock (_values) _values[key] = value; return this; }
		public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
		public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
		public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
		public ISharedPreferencesEditor Remove(string key) { lock (_values) _values.Remove(key); return this; }
		public ISharedPreferencesEditor Clear() { lock (_values) _values.Clear(); return this; }
		public bool Commit() { lock (_values) File.WriteAllText(_file, Newtonsoft.Json.JsonConvert.SerializeObject(_values)); return true; }
		/// <summary>
		/// Writes the file synchronously. Android's apply writes in the background.
		/// </summary>
		public void Apply() => Commit();
	}

	/// <summary>The app's Properties/AndroidManifest.xml (copied next to the program): package, version, meta-data.</summary>
	public static partial class Manifest
	{
		static XDocument _doc;
		static bool _read;
		static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
		static XDocument Doc
		{
			get
			{
				if (_read) return _doc;
				var path = System.IO.Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml");
				_doc = File.Exists(path) ? XDocument.Load(path) : null;
				_read = true;
				return _doc;
			}
		}
		public static string Package => (string)Doc?.Root?.Attribute("package") ?? "lanrero.droid";
		public static string VersionCode => (string)Doc?.Root?.Attribute(A + "versionCode");
		public static Bundle MetaData
		{
			get
			{
				var b = new Bundle();
				foreach (var m in Doc?.Root?.Element("application")?.Elements("meta-data") ?? Enumerable.Empty<XElement>())
					b.PutString((string)m.Attribute(A + "name"), Res.Resources.System.ResolveValue((string)m.Attribute(A + "value")));
				return b;
			}
		}
	}
}

namespace Android.Content.PM
{
	public partial class PackageManager : Java.Lang.Object
	{
		internal static readonly PackageManager Instance = new PackageManager();
		public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			var name = AndroidSettings.Get("AppVersion", "1.0.0.0");
			var code = AndroidSettings.Get("AppVersionCode", Manifest.VersionCode ?? "1");
			return new PackageInfo { PackageName = packageName, VersionName = name, VersionCode = int.TryParse(code, out var c) ? c : 1 };
		}
		public virtual ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
			=> new ApplicationInfo { PackageName = packageName, MetaData = (flags & PackageInfoFlags.MetaData) != 0 ? Manifest.MetaData : null };
	}
	public partial class PackageInfo : Java.Lang.Object
	{
		public string PackageName;
		public string VersionName;
		public int VersionCode;
	}
	public partial class ApplicationInfo : Java.Lang.Object
	{
		public string PackageName;
		public Bundle MetaData;
	}
	[Flags] public enum PackageInfoFlags { Activities = 1, MetaData = 128 }
	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5 }
	public enum Permission { Denied = -1, Granted = 0 }
	[Flags] public enum ConfigChanges { Orientation = 128, KeyboardHidden = 32, ScreenSize = 1024, Keyboard = 16 }
	public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
}

namespace Android.Content.Res
{
	[Flags] public enum ScreenLayout { SizeUndefined = 0, SizeSmall = 1, SizeNormal = 2, SizeLarge = 3, SizeXlarge = 4, SizeMask = 15 }
	public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

	public partial class Configuration : Java.Lang.Object
	{
		ScreenLayout? _screenLayout;
		/// <summary>Screen size class: XLarge when the setting "Tablet" is "true", else Normal.</summary>
		public ScreenLayout ScreenLayout { get => _screenLayout ?? (AndroidSettings.Get("Tablet", "false") == "true" ? ScreenLayout.SizeXlarge : ScreenLayout.SizeNormal); set => _screenLayout = value; }
		public Orientation Orientation { get; set; } = Orientation.Portrait;
	}

	public partial class ColorStateList : Java.Lang.Object
	{
		/// <summary>
		/// The state arrays are discarded, so every state gets the first colour. On Android the
		/// colour is chosen by state.
		/// </summary>
		public ColorStateList(int[][] states, int[] colors) { Colors = colors; }
		public int[] Colors { get; }
		public int DefaultColor => Colors?.FirstOrDefault() ?? 0;
		public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(new int[1][], new int[] { color.ToArgb() });
	}

	/// <summary>Values of the app's Resources/values/*.xml (strings, colors, dimens, integers, bools) looked up by id through the app's Resource class.</summary>
	public partial class Resources : Java.Lang.Object
	{
		public static Resources System { get; } = new Resources();
		Dictionary<string, string> _values;

		public sealed partial class Theme : Java.Lang.Object { }

		Dictionary<string, string> Values
		{
			get
			{
				if (_values != null) return _values;
				var values = new Dictionary<string, string>();
				var dir = global::System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "values");
				if (Directory.Exists(dir))
					foreach (var file in Directory.GetFiles(dir, "*.xml"))
						foreach (var e in XDocument.Load(file).Root.Elements())
						{
							var name = (string)e.Attribute("name");
							if (name == null) continue;
							var type = e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName;
							values[type + "/" + name] = e.Name.LocalName == "string" ? Unescape(e.Value) : e.Value.Trim();
						}
				return _values = values;
			}
		}
		static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");

		/// <summary>Resolves "@type/name" references to their values (other text is returned as it is).</summary>
		public string ResolveValue(string value)
		{
			for (int i = 0; i < 10 && value != null && value.StartsWith("@") && value.Contains("/"); i++)
			{
				var key = value.Substring(1).TrimStart('+');
				if (!Values.TryGetValue(key, out var v)) break;
				value = v;
			}
			return value;
		}

		string Value(int id, string type)
		{
			var name = ResourceIdManager.GetName(id);
			if (name == null || !name.StartsWith(type + "/")) throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
			return Values.TryGetValue(name, out var v) ? ResolveValue(v) : null;
		}

		public virtual string GetString(int id) => Value(id, "string") ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
		/// <summary>
		/// Only %s, %d, %f and %x are recognised, and flags, width and precision are dropped. An
		/// index with no argument leaves the placeholder in the text, where Java would throw.
		/// </summary>
		public virtual string GetString(int id, params Java.Lang.Object[] formatArgs) => FormatJava(GetString(id), formatArgs);
		/// <summary>Java format strings ("%s", "%1$s", "%d") with .NET formatting.</summary>
		static string FormatJava(string format, Java.Lang.Object[] args)
		{
			int next = 0;
			return global::System.Text.RegularExpressions.Regex.Replace(format, @"%(?:(\d+)\$)?[-#+ 0,(]*\d*(?:\.\d+)?([sdfx%])", m =>
			{
				if (m.Groups[2].Value == "%") return "%";
				int i = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
				return i < args.Length ? args[i]?.ToString() ?? "null" : m.Value;
			});
		}
		public virtual Java.Lang.ICharSequence GetText(int id) => new Java.Lang.String(GetString(id));
		/// <summary>
		/// A known id whose value is missing gives a transparent colour here. Android throws
		/// NotFoundException.
		/// </summary>
		public virtual Android.Graphics.Color GetColor(int id) { var v = Value(id, "color"); return v == null ? new Android.Graphics.Color(0) : Android.Graphics.Color.ParseColor(v); }
		public virtual Android.Graphics.Color GetColor(int id, Theme theme) => GetColor(id);
		public virtual float GetDimension(int id) => ParseDimension(Value(id, "dimen"));
		/// <summary>
		/// Uses Math.Round, so 0.4 gives 0 and 2.5 gives 2. Android makes a nonzero dimension at
		/// least one pixel.
		/// </summary>
		public virtual int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
		/// <summary>
		/// Text that does not parse gives 0 rather than an exception.
		/// </summary>
		public virtual int GetInteger(int id) => int.TryParse(Value(id, "integer"), out var v) ? v : 0;
		public virtual bool GetBoolean(int id) => Value(id, "bool") == "true";
		/// <summary>
		/// No image is loaded. The drawable only carries the id, and its intrinsic size stays -1.
		/// </summary>
		public virtual Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.Drawable { ResourceId = id };
		/// <summary>
		/// The package argument is ignored.
		/// </summary>
		public virtual int GetIdentifier(string name, string defType, string defPackage) => ResourceIdManager.GetId(defType, name);
		public virtual string GetResourceEntryName(int id) => ResourceIdManager.GetName(id)?.Split('/')[1] ?? throw new NotFoundException("Unable to find resource ID #0x" + id.ToString("x"));
		public virtual Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
		public virtual Configuration Configuration { get; } = new Configuration();

		/// <summary>"16dp", "12sp", "4px" → pixels at density 1.</summary>
		public static float ParseDimension(string value)
		{
			if (string.IsNullOrEmpty(value)) return 0;
			var number = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
			return float.TryParse(number, global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : 0;
		}

		public partial class NotFoundException : Java.Lang.RuntimeException { public NotFoundException(string message) : base(message) { } }
	}

	/// <summary>The app's assets: files under Assets/ next to the program.</summary>
	public partial class AssetManager : Java.Lang.Object
	{
		internal static readonly AssetManager Instance = new AssetManager();
		static string Root => global::System.IO.Path.Combine(AppContext.BaseDirectory, "Assets");
		static string Full(string path) => global::System.IO.Path.Combine(Root, (path ?? "").TrimStart('/'));
		public Stream Open(string fileName)
		{
			var full = Full(fileName);
			if (!File.Exists(full)) throw new Java.IO.FileNotFoundException(fileName);
			return File.OpenRead(full);
		}
		/// <summary>
		/// The access mode is ignored.
		/// </summary>
		public Stream Open(string fileName, Access accessMode) => Open(fileName);
		public string[] List(string path)
		{
			var full = Full(path);
			return Directory.Exists(full) ? Directory.GetFileSystemEntries(full).Select(global::System.IO.Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray() : new string[0];
		}
		public enum Access { Unknown = 0, Random = 1, Streaming = 2, Buffer = 3 }
	}
}
