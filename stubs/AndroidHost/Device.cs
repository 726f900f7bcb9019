// The device stand-in program: does what Android does for the app and no more. It starts the app at its launcher activity,
// runs the UI thread, prints the current screen as text and carries out typed input (type, tap, pick, menu, back, answer, wait).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
	/// <summary>The device: Start launches the app; every other call acts on the UI thread, lets it settle and returns the screen.</summary>
	public class Device
	{
		public const string Help = "commands: type <id>[:n] <text> | tap <id>[:n] [index] | pick <id>[:n] <index> | menu [id] | back | answer <ok|cancel|positive|negative|button text> | wait [ms] | screen | quit";

		Exception _crash;
		bool _crashShown;
		readonly List<string> _toasts = new List<string>();

		public Type Launcher { get; private set; }

		/// <summary>Options: --tablet, --set key=value (device settings; DataDir is the app's data folder, default ./lanrero-data). Launches the app and returns the first screen.</summary>
		public string Start(params string[] args)
		{
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--tablet") { Stubs.DeviceSettings.Set("Tablet", "true"); Stubs.DeviceSettings.Set("Idiom", "Tablet"); }
				else if (args[i] == "--set" && i + 1 < args.Length && args[i + 1].Contains("="))
				{
					var kv = args[++i];
					Stubs.DeviceSettings.Set(kv.Substring(0, kv.IndexOf('=')), kv.Substring(kv.IndexOf('=') + 1));
				}
				else throw new ArgumentException("unknown option " + args[i] + " (options: --tablet, --set key=value)");
			}
			var dataDir = Stubs.DeviceSettings.Get("DataDir", null) ?? Path.Combine(Environment.CurrentDirectory, "lanrero-data");
			Stubs.DeviceSettings.Set("DataDir", dataDir);
			Stubs.DeviceSettings.Set("DataFolder", dataDir);
			UiThread.UnhandledException += e => _crash = _crash ?? e;
			Toast.Shown += t => { lock (_toasts) _toasts.Add(t.Text); };
			Launcher = FindLauncher();
			ResourceIdManager.Register(Launcher.Assembly.GetTypes().First(t => t.Name == "Resource" && t.DeclaringType == null && t.GetNestedType("Layout") != null));
			ActivityStack.Launch(Launcher);
			return Wait(30000);
		}

		/// <summary>The activity marked [Activity(MainLauncher = true)] among the app assemblies next to the program.</summary>
		static Type FindLauncher()
			=> MvvmCross.Droid.Platform.MvxAndroidSetup.AppAssemblies().SelectMany(a => a.GetTypes())
				.FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
				?? throw new InvalidOperationException("No activity with [Activity(MainLauncher = true)] found");

		/// <summary>Runs one command line and returns what it prints.</summary>
		public string Execute(string line)
		{
			var parts = (line ?? "").Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return Screen();
			try
			{
				switch (parts[0])
				{
					case "type" when parts.Length == 3: return Type(parts[1], parts[2]);
					case "tap" when parts.Length >= 2: return parts.Length == 3 && int.TryParse(parts[2], out var ti) ? Tap(parts[1], ti) : Tap(parts.Length == 3 ? parts[1] + " " + parts[2] : parts[1]);
					case "pick" when parts.Length == 3: return Pick(parts[1], int.Parse(parts[2]));
					case "menu": return Menu(parts.Length > 1 ? parts[1] : null);
					case "back": return Back();
					case "answer" when parts.Length >= 2: return Answer(string.Join(" ", parts.Skip(1)));
					case "wait": return Wait(parts.Length > 1 ? int.Parse(parts[1]) : 30000);
					case "screen": return Screen();
					default: return Help;
				}
			}
			catch (Exception e) when (!(e is OutOfMemoryException)) { return "error: " + e.Message; }
		}

		/// <summary>Types text into an EditText (replacing its text); a trailing \n presses Enter.</summary>
		public string Type(string id, string text)
		{
			bool enter = text.EndsWith("\\n");
			if (enter) text = text.Substring(0, text.Length - 2);
			return Act(() =>
			{
				var view = Find(id) as EditText ?? throw new InvalidOperationException(id + " is not an EditText on the screen");
				return () =>
				{
					view.RequestFocus();
					view.Text = text;
					if (!enter) return;
					view.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Enter));
					view.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Enter));
				};
			});
		}

		/// <summary>Taps a view by id name (or by its text); with an index, taps that item of a list.</summary>
		public string Tap(string id, int? index = null) => Act(() =>
		{
			var view = Find(id);
			if (index != null) return TapItem(view, index.Value);
			if (!view.IsShown) throw new InvalidOperationException(id + " is not shown");
			if (!view.Clickable) throw new InvalidOperationException(id + " is not clickable");
			return () => view.PerformClick();
		});

		/// <summary>Picks an item of a spinner (selection) or a list (item click).</summary>
		public string Pick(string id, int index) => Act(() =>
		{
			var view = Find(id);
			if (view is Spinner spinner && index < spinner.Count) return () => spinner.SetSelection(index);
			return TapItem(view, index);
		});

		static Action TapItem(View view, int index)
		{
			if (!(view is AdapterView || view is Android.Support.V7.Widget.RecyclerView) || index < 0 || index >= ((ViewGroup)view).ChildCount)
				throw new InvalidOperationException("no item " + index + " in " + view);
			var item = ((ViewGroup)view).GetChildAt(index);
			if (view is AdapterView list) return () => list.PerformItemClick(item, index, index);
			return () => item.PerformClick();
		}

		/// <summary>Without an id lists the options menu of the current activity; with one chooses that item.</summary>
		public string Menu(string id = null)
		{
			if (id == null)
				return UiThread.Run(() =>
				{
					var menu = Top().OptionsMenu;
					var sb = new StringBuilder("menu:");
					for (int i = 0; i < menu.Size(); i++)
					{
						var item = menu.GetItem(i);
						if (item.IsVisible) sb.Append("\n  [" + Name(item.ItemId) + "] " + item.TitleFormatted + (item.IsEnabled ? "" : " (disabled)"));
					}
					return sb.ToString();
				});
			return Act(() =>
			{
				var activity = Top();
				var item = activity.OptionsMenu.FindItem(ResourceIdManager.GetId("id", id)) ?? throw new InvalidOperationException("no menu item " + id);
				return () => activity.OnOptionsItemSelected(item);
			});
		}

		public string Back() => Act(() => ActivityStack.Back);

		/// <summary>Answers the top dialog: ok/positive, cancel/negative, or the text of one of its buttons.</summary>
		public string Answer(string answer) => Act(() =>
		{
			var dialog = Dialog.Open.LastOrDefault() ?? throw new InvalidOperationException("no dialog is open");
			var buttons = Views(dialog.Window.DecorView).OfType<Button>().Where(b => b.IsShown).ToList();
			Button button = null;
			if (dialog is AlertDialog alert)
			{
				var a = answer.ToLowerInvariant();
				if (a == "ok" || a == "positive" || a == "yes") button = alert.GetButton((int)DialogButtonType.Positive);
				else if (a == "cancel" || a == "negative" || a == "no") button = alert.GetButton((int)DialogButtonType.Negative);
			}
			button = button ?? buttons.FirstOrDefault(b => string.Equals(b.Text, answer, StringComparison.OrdinalIgnoreCase));
			if (button != null) return () => button.PerformClick();
			if (answer.ToLowerInvariant() == "cancel") return dialog.Cancel;
			throw new InvalidOperationException("the dialog has no button " + answer);
		});

		/// <summary>Waits for background work: until the UI queue is idle and nothing changed for a short while (at most ms).</summary>
		public string Wait(int ms = 30000)
		{
			lock (_toasts) _toasts.Clear();
			UiThread.WaitIdle(ms, 300);
			return Screen();
		}

		/// <summary>On the UI thread: prepare finds the target (its errors are the command's), then the user input runs (an exception there stops the app, as on the device).</summary>
		string Act(Func<Action> prepare)
		{
			if (_crash != null) return Screen();
			lock (_toasts) _toasts.Clear();
			UiThread.Run(() =>
			{
				var input = prepare();
				try { input(); }
				catch (Exception e) { _crash = _crash ?? e; }
			});
			UiThread.WaitIdle(3000, 200);
			return Screen();
		}

		static Activity Top() => ActivityStack.Top ?? throw new InvalidOperationException("no activity is running");

		/// <summary>The view with that id name (or, failing that, a shown view with that text) in the top dialog, else in the top activity;
		/// "name:n" is the n-th shown view with that id or text (0 is the first), as rows of a list repeat their ids.</summary>
		static View Find(string id)
		{
			var roots = Dialog.Open.Reverse().Select(d => d.Window.DecorView).Concat(new[] { Top().Window.DecorView }).ToList();
			int colon = id.LastIndexOf(':'), nth = -1;
			if (colon > 0 && int.TryParse(id.Substring(colon + 1), out nth)) id = id.Substring(0, colon); else nth = -1;
			int number = ResourceIdManager.GetId("id", id);
			foreach (var root in roots)
			{
				var view = number == 0 ? null : nth < 0 ? root.FindViewById(number) : Views(root).Where(v => v.Id == number && v.IsShown).ElementAtOrDefault(nth);
				if (view != null) return view;
				view = Views(root).Where(v => v is TextView t && v.IsShown && string.Equals(t.Text, id, StringComparison.OrdinalIgnoreCase)).ElementAtOrDefault(Math.Max(nth, 0));
				if (view != null) return view;
			}
			throw new InvalidOperationException("no view " + id + " on the screen");
		}

		static IEnumerable<View> Views(View root)
		{
			yield return root;
			if (root is ViewGroup g)
				for (int i = 0; i < g.ChildCount; i++)
					foreach (var v in Views(g.GetChildAt(i))) yield return v;
		}

		static string Name(int id) => id < 0 ? null : ResourceIdManager.GetName(id)?.Split('/').Last() ?? id.ToString();

		/// <summary>The current screen: the top activity's views, open dialogs, toasts shown since the last command, and a crash if the app stopped.</summary>
		public string Screen() => UiThread.Run(() =>
		{
			var sb = new StringBuilder();
			var top = ActivityStack.Top;
			if (top == null) sb.Append("(no activity: the app is not running)\n");
			else
			{
				sb.Append("== " + top.GetType().Name + (string.IsNullOrEmpty(top.Title) ? "" : " \"" + top.Title + "\"") + " ==\n");
				Print(sb, top.Window.DecorView, 1);
				var menu = top.OptionsMenu;
				var items = Enumerable.Range(0, menu.Size()).Select(menu.GetItem).Where(i => i.IsVisible).Select(i => "[" + Name(i.ItemId) + "] " + i.TitleFormatted).ToList();
				if (items.Count > 0) sb.Append("  menu: " + string.Join(", ", items) + "\n");
			}
			foreach (var dialog in Dialog.Open)
			{
				sb.Append("-- dialog" + (string.IsNullOrEmpty(dialog.TitleText) ? "" : " \"" + dialog.TitleText + "\"") + " --\n");
				Print(sb, dialog.Window.DecorView, 1);
			}
			lock (_toasts) foreach (var toast in _toasts) sb.Append("-- toast: " + toast + "\n");
			if (_crash != null) sb.Append("!! the app has stopped: " + _crash.GetType().Name + ": " + _crash.Message + "\n" + (_crashShown ? "" : _crash.StackTrace + "\n"));
			_crashShown = _crash != null;
			return sb.ToString().TrimEnd('\n');
		});

		static void Print(StringBuilder sb, View view, int depth, string prefix = "")
		{
			if (view.Visibility == ViewStates.Gone) return;
			var line = Describe(view);
			if (line != null || prefix.Length > 0)
			{
				sb.Append(new string(' ', depth * 2) + prefix + (line ?? view.GetType().Name) + (view.Visibility == ViewStates.Invisible ? " (invisible)" : "") + "\n");
				depth++;
			}
			if (view is Spinner || !(view is ViewGroup group)) return;
			bool list = view is AdapterView || view is Android.Support.V7.Widget.RecyclerView;
			for (int i = 0; i < group.ChildCount; i++) Print(sb, group.GetChildAt(i), depth, list ? "#" + i + " " : "");
		}

		/// <summary>One line for a view that shows something or has an id; null for plain unnamed containers.</summary>
		static string Describe(View view)
		{
			var id = Name(view.Id);
			var sb = new StringBuilder(id == null ? "" : "[" + id + "] ");
			sb.Append(view.GetType().Name);
			switch (view)
			{
				case EditText e:
					int variation = (int)e.InputType & 0xff0, inputClass = (int)e.InputType & 0xf;
					bool password = inputClass == 1 && (variation == 0x80 || variation == 0xe0) || inputClass == 2 && variation == 0x10;
					sb.Append(" \"" + (password ? new string('*', e.Text.Length) : e.Text) + "\"");
					if (string.IsNullOrEmpty(e.Text) && !string.IsNullOrEmpty(e.Hint)) sb.Append(" hint \"" + e.Hint + "\"");
					break;
				case CompoundButton c: sb.Append((c.Checked ? " [x] " : " [ ] ") + "\"" + c.Text + "\""); break;
				case TextView t: if (id == null && string.IsNullOrEmpty(t.Text)) return null; sb.Append(" \"" + t.Text + "\""); break;
				case Spinner s:
					var adapter = s.Adapter;
					var items = Enumerable.Range(0, adapter?.Count ?? 0).Select(i => ItemText(adapter.GetView(i, null, s))).ToList();
					sb.Append(" selected " + (s.SelectedItemPosition >= 0 && s.SelectedItemPosition < items.Count ? "#" + s.SelectedItemPosition + " \"" + items[s.SelectedItemPosition] + "\"" : "none"));
					sb.Append(" items: " + string.Join(" | ", items.Select((x, i) => "#" + i + " " + x)));
					break;
				case ImageView i when i.Bitmap != null: sb.Append(" image " + i.Bitmap.Width + "x" + i.Bitmap.Height); break;
				case Android.Webkit.WebView w: sb.Append(" " + w.Url); break;
				case ViewGroup g when id == null: return null;
				case ViewGroup _: break;
				default: if (id == null && !view.HasOnClickListeners) return null; break;
			}
			if (!view.Enabled) sb.Append(" (disabled)");
			return sb.ToString();
		}

		static string ItemText(View item) => string.Join(" ", Views(item).OfType<TextView>().Where(t => t.Visibility == ViewStates.Visible && !string.IsNullOrEmpty(t.Text)).Select(t => t.Text));
	}
}
