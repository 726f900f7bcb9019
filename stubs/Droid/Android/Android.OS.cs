// Stand-in for the Android OS/device part (Mono.Android Android.OS / Android.Runtime), not the original: one UI thread with a
// message queue, bundles, resource id lookup by name, device settings.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Android.OS
{
	/// <summary>The device's single UI thread: a queue of actions run one after another on a dedicated thread.</summary>
	public static partial class UiThread
	{
		static readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
		static readonly System.Threading.Thread _thread;
		static int _pending, _work;
		static DateTime _lastActivity = DateTime.UtcNow;

		/// <summary>Raised (on the UI thread) for an exception thrown by a posted action; without a handler it is printed.</summary>
		public static event Action<Exception> UnhandledException;

		static UiThread()
		{
			_thread = new System.Threading.Thread(Loop) { IsBackground = true, Name = "main" };
			_thread.Start();
		}

		static void Loop()
		{
			SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext());
			foreach (var action in _queue.GetConsumingEnumerable())
			{
				try { action(); }
				catch (Exception e)
				{
					var handler = UnhandledException;
					if (handler != null) handler(e); else Console.Error.WriteLine("[android] uncaught exception on the UI thread: " + e);
				}
				finally { _lastActivity = DateTime.UtcNow; Interlocked.Decrement(ref _pending); }
			}
		}

		public static bool IsCurrent => System.Threading.Thread.CurrentThread == _thread;
		public static System.Threading.Thread Thread => _thread;
		/// <summary>Posted actions not yet run (incl. delayed ones) plus explicitly tracked background work.</summary>
		public static int Pending => Volatile.Read(ref _pending) + Volatile.Read(ref _work);

		public static void Post(Action action)
		{
			Interlocked.Increment(ref _pending);
			_queue.Add(action);
		}

		public static void PostDelayed(Action action, long delayMillis)
		{
			Interlocked.Increment(ref _pending);
			Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, delayMillis))).ContinueWith(_ => _queue.Add(action));
		}

		/// <summary>Runs the action on the UI thread and waits for it (inline when already there); exceptions reach the caller.</summary>
		public static void Run(Action action) => Run<object>(() => { action(); return null; });

		public static T Run<T>(Func<T> func)
		{
			if (IsCurrent) return func();
			var done = new TaskCompletionSource<T>();
			Post(() => { try { done.SetResult(func()); } catch (Exception e) { done.SetException(e); } });
			return done.Task.GetAwaiter().GetResult();
		}

		/// <summary>Counts background work that the host should wait for (BeginWork/EndWork pairs).</summary>
		public static void BeginWork() => Interlocked.Increment(ref _work);
		public static void EndWork() => Interlocked.Decrement(ref _work);

		/// <summary>Waits until nothing is pending and the UI thread has been quiet for quietMillis; false on timeout.</summary>
		public static bool WaitIdle(int timeoutMillis = 30000, int quietMillis = 200)
		{
			if (IsCurrent) throw new InvalidOperationException("WaitIdle cannot be called on the UI thread");
			var end = DateTime.UtcNow.AddMilliseconds(timeoutMillis);
			while (DateTime.UtcNow < end)
			{
				if (Pending == 0 && (DateTime.UtcNow - _lastActivity).TotalMilliseconds >= quietMillis) return true;
				System.Threading.Thread.Sleep(20);
			}
			return false;
		}

		sealed class UiSynchronizationContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) => UiThread.Post(() => d(state));
			public override void Send(SendOrPostCallback d, object state) => UiThread.Run(() => d(state));
			public override SynchronizationContext CreateCopy() => this;
		}
	}

	public sealed partial class Looper : Java.Lang.Object
	{
		public static Looper MainLooper { get; } = new Looper();
		public static Looper MyLooper() => UiThread.IsCurrent ? MainLooper : null;
		public static void Prepare() { }
		public System.Threading.Thread Thread => UiThread.Thread;
	}

	public partial class Handler : Java.Lang.Object
	{
		public Handler() { }
		public Handler(Looper looper) { }
		public bool Post(Action action) { UiThread.Post(action); return true; }
		public bool Post(Java.Lang.IRunnable r) { UiThread.Post(r.Run); return true; }
		public bool PostDelayed(Action action, long delayMillis) { UiThread.PostDelayed(action, delayMillis); return true; }
		public Looper Looper => Looper.MainLooper;
	}

	public partial interface IBinder { }
	internal sealed class WindowToken : Java.Lang.Object, IBinder { }

	public partial interface IParcelable { }

	public enum BuildVersionCodes { Base = 1, Kitkat = 19, Lollipop = 21, M = 23, N = 24, O = 26, P = 28 }

	public static partial class Build
	{
		public static string Model => Android.Runtime.AndroidSettings.Get("Model", Environment.MachineName);
		public static string Manufacturer => Android.Runtime.AndroidSettings.Get("Manufacturer", "LanreRo");
		public static partial class VERSION
		{
			public static BuildVersionCodes SdkInt => (BuildVersionCodes)int.Parse(Android.Runtime.AndroidSettings.Get("SdkInt", "26"));
			public static string Release => Android.Runtime.AndroidSettings.Get("OSVersion", "8.0");
		}
	}

	public partial class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		public Bundle() { }
		public Bundle(Bundle other) { if (other != null) foreach (var kv in other._values) _values[kv.Key] = kv.Value; }
		public ICollection<string> KeySet() => _values.Keys;
		public int Size() => _values.Count;
		public bool IsEmpty => _values.Count == 0;
		public bool ContainsKey(string key) => _values.ContainsKey(key);
		public void Remove(string key) => _values.Remove(key);
		public void Clear() => _values.Clear();
		public void PutAll(Bundle other) { foreach (var kv in other._values) _values[kv.Key] = kv.Value; }
		public Java.Lang.Object Get(string key) => !_values.TryGetValue(key, out var v) || v == null ? null : v as Java.Lang.Object ?? (v is string s ? new Java.Lang.String(s) : new Java.Lang.Boxed(v));
		T Read<T>(string key, T def) => _values.TryGetValue(key, out var v) && v is T t ? t : def;
		public void PutString(string key, string value) => _values[key] = value;
		public string GetString(string key) => _values.TryGetValue(key, out var v) ? v?.ToString() : null;
		public string GetString(string key, string defaultValue) => _values.TryGetValue(key, out var v) && v != null ? v.ToString() : defaultValue;
		public void PutInt(string key, int value) => _values[key] = value;
		public int GetInt(string key, int defaultValue = 0) => Read(key, defaultValue);
		public void PutLong(string key, long value) => _values[key] = value;
		public long GetLong(string key, long defaultValue = 0) => Read(key, defaultValue);
		public void PutBoolean(string key, bool value) => _values[key] = value;
		public bool GetBoolean(string key, bool defaultValue = false) => Read(key, defaultValue);
		public void PutDouble(string key, double value) => _values[key] = value;
		public double GetDouble(string key, double defaultValue = 0) => Read(key, defaultValue);
		public void PutFloat(string key, float value) => _values[key] = value;
		public float GetFloat(string key, float defaultValue = 0) => Read(key, defaultValue);
		public void PutStringArray(string key, string[] value) => _values[key] = value;
		public string[] GetStringArray(string key) => Read<string[]>(key, null);
		public void PutBundle(string key, Bundle value) => _values[key] = value;
		public Bundle GetBundle(string key) => Read<Bundle>(key, null);
		public void PutSerializable(string key, Java.Lang.Object value) => _values[key] = value;
		public Java.Lang.Object GetSerializable(string key) => Get(key);
		public override string ToString() => "Bundle[{" + string.Join(", ", _values.Select(kv => kv.Key + "=" + kv.Value)) + "}]";
	}
}

namespace Android.Runtime
{
	public partial interface IJavaObject : IDisposable { IntPtr Handle { get; } }
	public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }
	[AttributeUsage(AttributeTargets.All)] public sealed partial class GeneratedEnumAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public sealed partial class RegisterAttribute : Attribute { public RegisterAttribute(string name) { } public RegisterAttribute(string name, string signature, string connector) { } }
	[AttributeUsage(AttributeTargets.All)] public sealed partial class PreserveAttribute : Attribute { public bool AllMembers { get; set; } public bool Conditional { get; set; } }

	/// <summary>Names the app's Resource class, as the Xamarin build writes it into the app assembly.</summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed partial class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
		public string FullName { get; }
		public bool IsApplication { get; set; }
	}

	public static partial class Extensions
	{
		public static T JavaCast<T>(this IJavaObject instance) where T : class => instance as T;
	}

	/// <summary>Device settings (Stubs.DeviceSettings of the portable stubs), read through one place.</summary>
	public static partial class AndroidSettings
	{
		public static string Get(string key, string defaultValue) => Stubs.DeviceSettings.Get(key, defaultValue);
	}

	/// <summary>Resource ids by name: the app's Resource class (nested Layout, Id, String, ... classes) maps names and ints both ways.</summary>
	public static partial class ResourceIdManager
	{
		static readonly object _lock = new object();
		static Type _app;
		static Dictionary<string, int> _byName;
		static Dictionary<int, List<string>> _byId;
		static bool _updating;

		/// <summary>Names the app's Resource class (the host does this for the entry app before anything else).</summary>
		public static void Register(Type appResource)
		{
			lock (_lock) { _app = appResource; _byName = null; _byId = null; }
			UpdateIdValues();
		}

		public static Type AppResource
		{
			get
			{
				lock (_lock)
				{
					if (_app != null) return _app;
					foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
					{
						var attr = asm.GetCustomAttributes(typeof(ResourceDesignerAttribute), false).OfType<ResourceDesignerAttribute>().FirstOrDefault(a => a.IsApplication);
						if (attr != null && (_app = asm.GetType(attr.FullName)) != null) return _app;
					}
					// as the Xamarin build writes it, the application's Resource class has const fields, the libraries' static ones
					foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
					{
						Type[] types;
						try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
						_app = types.FirstOrDefault(t => t.Name == "Resource" && t.DeclaringType == null && t.GetNestedTypes().Any(n => (n.Name == "Layout" || n.Name == "Id") && n.GetFields().Any(f => f.IsLiteral)));
						if (_app != null) return _app;
					}
					return null;
				}
			}
		}

		static void Load()
		{
			if (_byName != null && _app != null) return;
			var byName = new Dictionary<string, int>(StringComparer.Ordinal);
			var byId = new Dictionary<int, List<string>>();
			var app = AppResource;
			if (app != null)
				foreach (var nested in app.GetNestedTypes())
					foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
					{
						var type = nested.Name.ToLowerInvariant() == "attribute" ? "attr" : nested.Name.ToLowerInvariant();
						var value = (int)f.GetValue(null);
						byName[type + "/" + f.Name] = value;
						if (!byId.TryGetValue(value, out var names)) byId[value] = names = new List<string>();
						names.Add(type + "/" + f.Name);
					}
			_byId = byId; _byName = byName;
		}

		/// <summary>The id of "type/name" (type: layout, id, string, menu, drawable, color, attr, mipmap, dimen...; ids named only in layouts or by the stand-in too), 0 if unknown.</summary>
		public static int GetId(string type, string name) { lock (_lock) { Load(); return _byName.TryGetValue(type + "/" + name, out var v) ? v : type == "id" ? GeneratedId(name) : 0; } }

		/// <summary>"type/name" for an id, null if unknown.</summary>
		public static string GetName(int id) => GetNames(id).FirstOrDefault();

		/// <summary>All "type/name" entries of an id (names that share one value).</summary>
		public static IList<string> GetNames(int id)
		{
			lock (_lock) { Load(); if (_byId.TryGetValue(id, out var v)) return v.ToList(); }
			var generated = GeneratedName(id);
			return generated == null ? new List<string>() : new List<string> { generated };
		}

		/// <summary>Copies the app's values into the library Resource classes' static int fields of the same name (as Xamarin does).</summary>
		public static void UpdateIdValues()
		{
			var app = AppResource;
			if (app == null) return;
			lock (_lock)
			{
				if (_updating) return;
				_updating = true;
			}
			try
			{
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (asm.IsDynamic || asm == app.Assembly) continue;
					Type[] types;
					try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
					foreach (var lib in types.Where(t => t.Name == "Resource" && t.DeclaringType == null && t.GetNestedTypes().Any(n => n.Name == "Id" || n.Name == "Layout")))
						foreach (var nested in lib.GetNestedTypes())
						{
							var source = app.GetNestedType(nested.Name);
							if (source == null) continue;
							foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int) && !f.IsLiteral && !f.IsInitOnly))
							{
								var sf = source.GetField(f.Name, BindingFlags.Public | BindingFlags.Static);
								if (sf != null && sf.FieldType == typeof(int)) f.SetValue(null, sf.GetValue(null));
							}
						}
				}
			}
			finally { lock (_lock) _updating = false; }
		}
	}
}
