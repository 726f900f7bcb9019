// Stand-in for the Android OS/device part (Mono.Android Android.App), not the original: application, activities with their
// lifecycle on one activity stack, dialogs kept in a list that the device stand-in program prints and answers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed partial class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public string Name { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public LaunchMode LaunchMode { get; set; }
		public Android.Views.SoftInput WindowSoftInputMode { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed partial class ApplicationAttribute : Attribute { public string Label { get; set; } public string Icon { get; set; } public string Theme { get; set; } }

	public partial class ContextThemeWrapper : ContextWrapper
	{
		public ContextThemeWrapper() { }
		/// <summary>
		/// The theme resource id is ignored here, while on Android ContextThemeWrapper applies that
		/// theme to the wrapped context.
		/// </summary>
		public ContextThemeWrapper(Context baseContext, int themeResId) : base(baseContext) { }
	}

	public partial class Application : ContextWrapper
	{
		static Application _instance;
		/// <summary>The application context (created on first use).</summary>
		public static Context Context => Instance;
		internal static Application Instance { get { lock (typeof(Application)) return _instance ??= new Application(); } }
		public Application() { lock (typeof(Application)) _instance ??= this; }
		public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : this() { }
		public virtual void OnCreate() { }
		public override Context ApplicationContext => this;

		internal static readonly List<IActivityLifecycleCallbacks> Callbacks = new List<IActivityLifecycleCallbacks>();
		public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { lock (Callbacks) Callbacks.Add(callback); }
		public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { lock (Callbacks) Callbacks.Remove(callback); }

		public partial interface IActivityLifecycleCallbacks : Android.Runtime.IJavaObject
		{
			void OnActivityCreated(Activity activity, Bundle savedInstanceState);
			void OnActivityStarted(Activity activity);
			void OnActivityResumed(Activity activity);
			void OnActivityPaused(Activity activity);
			void OnActivityStopped(Activity activity);
			void OnActivitySaveInstanceState(Activity activity, Bundle outState);
			void OnActivityDestroyed(Activity activity);
		}
	}

	public enum ActivityState { None, Created, Started, Resumed, Paused, Stopped, Destroyed }
	public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

	public partial class Activity : ContextThemeWrapper
	{
		string _title;
		IMenu _optionsMenu;

		public Activity() { Window = new Window(this); }
		public Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : this() { }

		public Intent Intent { get; set; }
		public Window Window { get; }
		public Application Application => Application.Instance;
		public override Context ApplicationContext => Application.Instance;
		public ActivityState State { get; internal set; }
		public bool IsFinishing { get; internal set; }
		public bool IsDestroyed => State == ActivityState.Destroyed;
		public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
		public string Title
		{
			get => _title ?? GetType().GetCustomAttribute<ActivityAttribute>()?.Label ?? "";
			set => _title = value;
		}
		public Java.Lang.ICharSequence TitleFormatted { get => new Java.Lang.String(Title); set => Title = value?.ToString(); }
		public View CurrentFocus => Window.CurrentFocus;
		public virtual MenuInflater MenuInflater => new MenuInflater(this);
		public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);
		public IWindowManager WindowManager => Android.Views.WindowManager.Instance;

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnPostCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnRestart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPostResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnNewIntent(Intent intent) { }
		protected virtual void OnSaveInstanceState(Bundle outState) { }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		public virtual void OnBackPressed() => Finish();
		public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
		public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults) { }
		/// <summary>
		/// This stub consumes every touch event without passing it to any view. On Android the
		/// activity hands the event to its window's views and falls back to OnTouchEvent.
		/// </summary>
		public virtual bool DispatchTouchEvent(MotionEvent ev) => true;
		public virtual bool DispatchKeyEvent(KeyEvent e)
		{
			var focus = CurrentFocus;
			if (focus != null && focus.DispatchKeyEvent(e)) return true;
			if (e.KeyCode == Keycode.Back && e.Action == KeyEventActions.Up) { OnBackPressed(); return true; }
			return false;
		}

		public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
		public virtual void SetContentView(View view) => Window.SetContentView(view);
		public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; Window.SetContentView(view); }
		public View FindViewById(int id) => Window.FindViewById(id);
		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

		public virtual void Finish() => ActivityStack.Finish(this);
		public virtual void FinishAffinity() => ActivityStack.FinishAll();
		public void RunOnUiThread(Action action) { if (UiThread.IsCurrent) action(); else UiThread.Post(action); }
		public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);
		/// <summary>
		/// The request code is dropped here and a plain start is made, and both SetResult overloads
		/// ignore their arguments. On Android the result set by the started activity reaches
		/// OnActivityResult with this request code.
		/// </summary>
		public void StartActivityForResult(Intent intent, int requestCode) => StartActivity(intent);
		public void SetResult(Result resultCode) { }
		public void SetResult(Result resultCode, Intent data) { }

		/// <summary>Asks the device for permissions: this device grants all of them (the answer arrives through OnRequestPermissionsResult).</summary>
		public void RequestPermissions(string[] permissions, int requestCode)
			=> UiThread.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => Permission.Granted).ToArray()));
		/// <summary>
		/// This stub always reports Granted. On Android a dangerous permission the user has not
		/// granted yields Denied.
		/// </summary>
		public Permission CheckSelfPermission(string permission) => Permission.Granted;

		/// <summary>The options menu, built by OnCreateOptionsMenu on first use (call on the UI thread); choosing an item calls OnOptionsItemSelected.</summary>
		public IMenu OptionsMenu
		{
			get
			{
				if (_optionsMenu == null)
				{
					var menu = new MenuBuilder(this);
					if (OnCreateOptionsMenu(menu)) OnPrepareOptionsMenu(menu); else menu.Clear();
					_optionsMenu = menu;
				}
				return _optionsMenu;
			}
		}
		public virtual void InvalidateOptionsMenu() => _optionsMenu = null;

		internal void Perform(ActivityState state, Bundle bundle = null)
		{
			switch (state)
			{
				case ActivityState.Created: OnCreate(bundle); OnPostCreate(bundle); break;
				case ActivityState.Started: if (State == ActivityState.Stopped) OnRestart(); OnStart(); break;
				case ActivityState.Resumed: OnResume(); OnPostResume(); break;
				case ActivityState.Paused: OnPause(); break;
				case ActivityState.Stopped: OnStop(); break;
				case ActivityState.Destroyed: foreach (var d in Dialog.Open.Where(d => d.OwnerActivity == this).ToList()) d.Dismiss(); OnDestroy(); break;
			}
			State = state;
			ActivityStack.Raise(this, state, bundle);
		}
	}

	/// <summary>The device's activity stack (one task): starting, finishing and going back, with the lifecycle calls on the UI thread.</summary>
	public static partial class ActivityStack
	{
		static readonly List<Activity> _stack = new List<Activity>();

		/// <summary>Raised on the UI thread after each lifecycle step of any activity.</summary>
		public static event Action<Activity, ActivityState> LifecycleChanged;
		/// <summary>Raised when the last activity has been destroyed (the app has ended).</summary>
		public static event Action Emptied;

		public static IReadOnlyList<Activity> Activities { get { lock (_stack) return _stack.ToList(); } }
		public static Activity Top { get { lock (_stack) return _stack.LastOrDefault(); } }

		internal static void Raise(Activity a, ActivityState state, Bundle bundle)
		{
			List<Application.IActivityLifecycleCallbacks> callbacks;
			lock (Application.Callbacks) callbacks = Application.Callbacks.ToList();
			foreach (var c in callbacks)
				switch (state)
				{
					case ActivityState.Created: c.OnActivityCreated(a, bundle); break;
					case ActivityState.Started: c.OnActivityStarted(a); break;
					case ActivityState.Resumed: c.OnActivityResumed(a); break;
					case ActivityState.Paused: c.OnActivityPaused(a); break;
					case ActivityState.Stopped: c.OnActivityStopped(a); break;
					case ActivityState.Destroyed: c.OnActivityDestroyed(a); break;
				}
			LifecycleChanged?.Invoke(a, state);
		}

		/// <summary>Starts the app at the given (launcher) activity.</summary>
		public static void Launch(Type activityType) => Start(Application.Context, new Intent(Application.Context, activityType).AddFlags(ActivityFlags.NewTask));

		/// <summary>Presses the device's Back key: cancels the top open dialog if it is cancelable, else calls OnBackPressed of the top activity.</summary>
		public static void Back() => UiThread.Post(() =>
		{
			var dialog = Dialog.Open.LastOrDefault();
			if (dialog != null) dialog.OnBackPressed();
			else Top?.OnBackPressed();
		});

		internal static void Start(Context from, Intent intent) => UiThread.Post(() => DoStart(intent));

		/// <summary>
		/// DoStart always creates a fresh instance and does not read the LaunchMode attribute. On
		/// Android, singleTop or singleTask can reuse a running instance and pass it the intent
		/// through OnNewIntent.
		/// </summary>
		static void DoStart(Intent intent)
		{
			var type = intent.Component ?? throw new ActivityNotFoundException("No Activity found to handle " + intent.Action);
			var flags = intent.Flags;
			var prev = Top;
			var replaced = new List<Activity>();
			lock (_stack)
			{
				if ((flags & (ActivityFlags.ClearTask | ActivityFlags.NewTask)) == (ActivityFlags.ClearTask | ActivityFlags.NewTask)) replaced.AddRange(_stack);
				else if ((flags & ActivityFlags.ClearTop) != 0)
				{
					int idx = _stack.FindLastIndex(a => a.GetType() == type);
					if (idx >= 0) replaced.AddRange(_stack.Skip(idx));
				}
			}
			if (prev != null && prev.State == ActivityState.Resumed) prev.Perform(ActivityState.Paused);
			var activity = (Activity)Activator.CreateInstance(type, true);
			activity.Intent = intent;
			lock (_stack) _stack.Add(activity);
			activity.Perform(ActivityState.Created);
			if (!activity.IsFinishing)
			{
				activity.Perform(ActivityState.Started);
				activity.Perform(ActivityState.Resumed);
			}
			foreach (var old in replaced) Destroy(old);
			if (prev != null && !prev.IsDestroyed && !replaced.Contains(prev))
			{
				if (prev.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true || (prev.Intent?.Flags & ActivityFlags.NoHistory) != 0) Destroy(prev);
				else prev.Perform(ActivityState.Stopped);
			}
			CheckEmpty();
		}

		static void Destroy(Activity a)
		{
			lock (_stack) _stack.Remove(a);
			a.IsFinishing = true;
			if (a.State == ActivityState.Resumed) a.Perform(ActivityState.Paused);
			if (a.State == ActivityState.Paused || a.State == ActivityState.Started || a.State == ActivityState.Created) a.Perform(ActivityState.Stopped);
			if (a.State != ActivityState.Destroyed) a.Perform(ActivityState.Destroyed);
		}

		internal static void Finish(Activity a)
		{
			a.IsFinishing = true;
			UiThread.Post(() =>
			{
				bool wasTop;
				lock (_stack) { if (!_stack.Contains(a)) return; wasTop = _stack.LastOrDefault() == a; }
				if (a.State == ActivityState.Resumed) a.Perform(ActivityState.Paused);
				lock (_stack) _stack.Remove(a);
				var top = Top;
				if (wasTop && top != null && top.State != ActivityState.Resumed)
				{
					if (top.State != ActivityState.Paused) top.Perform(ActivityState.Started);
					top.Perform(ActivityState.Resumed);
				}
				Destroy(a);
				CheckEmpty();
			});
		}

		internal static void FinishAll()
		{
			foreach (var a in Activities) a.IsFinishing = true;
			UiThread.Post(() =>
			{
				foreach (var a in Activities.Reverse()) Destroy(a);
				CheckEmpty();
			});
		}

		static void CheckEmpty() { lock (_stack) if (_stack.Count > 0) return; Emptied?.Invoke(); }
	}

	public partial class ActivityNotFoundException : Java.Lang.RuntimeException { public ActivityNotFoundException(string message) : base(message) { } }

	public partial class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}

	public enum DialogButtonType { Negative = -2, Neutral = -3, Positive = -1 }

	/// <summary>A dialog window; shown dialogs are kept in Dialog.Open (oldest first) for the device stand-in program.</summary>
	public partial class Dialog : Java.Lang.Object, IDialogInterface
	{
		static readonly List<Dialog> _open = new List<Dialog>();
		public static IReadOnlyList<Dialog> Open { get { lock (_open) return _open.ToList(); } }
		IDialogInterfaceOnDismissListener _onDismiss;
		IDialogInterfaceOnCancelListener _onCancel;

		public Dialog(Context context) { Context = context; Window = new Window(context); OwnerActivity = context as Activity; }
		public Dialog(Context context, int themeResId) : this(context) { }
		public Context Context { get; }
		public Activity OwnerActivity { get; set; }
		public Window Window { get; }
		public bool IsShowing { get; private set; }
		public bool Cancelable { get; private set; } = true;
		/// <summary>The title last set (SetTitle).</summary>
		public string TitleText { get; protected set; }
		public event EventHandler DismissEvent, CancelEvent, ShowEvent;

		public virtual void SetTitle(string title) => TitleText = title;
		public virtual void SetTitle(int titleId) => TitleText = Context.GetString(titleId);
		public virtual void SetTitle(Java.Lang.ICharSequence title) => TitleText = title?.ToString();
		public void SetCancelable(bool flag) => Cancelable = flag;
		/// <summary>
		/// The flag is ignored here. On Android it decides whether touching outside the window
		/// cancels the dialog.
		/// </summary>
		public void SetCanceledOnTouchOutside(bool cancel) { }
		public virtual void SetContentView(View view) => Window.SetContentView(view);
		public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
		public View FindViewById(int id) => Window.FindViewById(id);
		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
		public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => _onDismiss = listener;
		public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => _onCancel = listener;
		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnStop() { }
		bool _created;

		public virtual void Show()
		{
			if (IsShowing) return;
			if (!_created) { _created = true; OnCreate(null); }
			IsShowing = true;
			lock (_open) { _open.Remove(this); _open.Add(this); }
			OnStart();
			ShowEvent?.Invoke(this, EventArgs.Empty);
		}
		public virtual void Dismiss()
		{
			if (!IsShowing) return;
			IsShowing = false;
			lock (_open) _open.Remove(this);
			OnStop();
			DismissEvent?.Invoke(this, EventArgs.Empty);
			_onDismiss?.OnDismiss(this);
		}
		public virtual void Hide() { if (!IsShowing) return; IsShowing = false; lock (_open) _open.Remove(this); }
		public virtual void Cancel()
		{
			CancelEvent?.Invoke(this, EventArgs.Empty);
			_onCancel?.OnCancel(this);
			Dismiss();
		}
		public virtual void OnBackPressed() { if (Cancelable) Cancel(); }
	}

	/// <summary>An alert: title, message, optional view and up to three buttons (Buttons with ids -1 positive, -2 negative, -3 neutral) in its window.</summary>
	public partial class AlertDialog : Dialog
	{
		readonly Dictionary<int, Button> _buttons = new Dictionary<int, Button>();
		readonly LinearLayout _root, _buttonBar;
		readonly TextView _title, _message;
		readonly FrameLayout _custom;

		protected AlertDialog(Context context) : base(context)
		{
			_root = new LinearLayout(context) { Orientation = Orientation.Vertical };
			_root.AddView(_title = new TextView(context) { Visibility = ViewStates.Gone });
			_root.AddView(_message = new TextView(context) { Visibility = ViewStates.Gone });
			_root.AddView(_custom = new FrameLayout(context));
			_root.AddView(_buttonBar = new LinearLayout(context) { Orientation = Orientation.Horizontal });
			SetContentView(_root);
		}

		public override void SetTitle(string title) { base.SetTitle(title); _title.Text = title; _title.Visibility = string.IsNullOrEmpty(title) ? ViewStates.Gone : ViewStates.Visible; }
		public string Message => _message.Text;
		public void SetMessage(string message) { _message.Text = message; _message.Visibility = string.IsNullOrEmpty(message) ? ViewStates.Gone : ViewStates.Visible; }
		public void SetView(View view) { _custom.RemoveAllViews(); if (view != null) _custom.AddView(view); }
		public Button GetButton(int whichButton) => _buttons.TryGetValue(whichButton, out var b) ? b : null;

		public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
		{
			if (!_buttons.TryGetValue(whichButton, out var button))
			{
				_buttons[whichButton] = button = new Button(Context) { Id = whichButton };
				int index = _buttons.Keys.OrderBy(k => k).ToList().IndexOf(whichButton);
				_buttonBar.AddView(button, Math.Min(index, _buttonBar.ChildCount));
				button.Click += (s, e) => { handlerOf(button)?.Invoke(this, new DialogClickEventArgs(whichButton)); Dismiss(); };
			}
			button.Text = text;
			button.Tag = new Java.Lang.Boxed(handler);
		}
		static EventHandler<DialogClickEventArgs> handlerOf(Button b) => (b.Tag as Java.Lang.Boxed)?.Value as EventHandler<DialogClickEventArgs>;

		public partial class Builder : Java.Lang.Object
		{
			readonly AlertDialog _dialog;
			public Builder(Context context) { Context = context; _dialog = new AlertDialog(context); }
			public Builder(Context context, int themeResId) : this(context) { }
			public Context Context { get; }
			public Builder SetTitle(string title) { _dialog.SetTitle(title); return this; }
			public Builder SetTitle(int titleId) { _dialog.SetTitle(Context.GetString(titleId)); return this; }
			public Builder SetMessage(string message) { _dialog.SetMessage(message); return this; }
			public Builder SetMessage(int messageId) { _dialog.SetMessage(Context.GetString(messageId)); return this; }
			public Builder SetView(View view) { _dialog.SetView(view); return this; }
			public Builder SetCancelable(bool cancelable) { _dialog.SetCancelable(cancelable); return this; }
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.SetButton((int)DialogButtonType.Positive, text, handler); return this; }
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.SetButton((int)DialogButtonType.Negative, text, handler); return this; }
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.SetButton((int)DialogButtonType.Neutral, text, handler); return this; }
			public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(Context.GetString(textId), handler);
			public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(Context.GetString(textId), handler);
			/// <summary>
			/// Create returns the same dialog on every call, so repeated calls share one window. On
			/// Android each Create call builds a new AlertDialog.
			/// </summary>
			public AlertDialog Create() => _dialog;
			public AlertDialog Show() { _dialog.Show(); return _dialog; }
		}
	}

	public partial class DatePickerDialog : AlertDialog
	{
		public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
		{
			DatePicker = new DatePicker(context);
			DatePicker.UpdateDate(year, month, dayOfMonth);
			SetView(DatePicker);
			// The button texts are fixed English here, while Android takes them from its localized
			// system strings.
			SetButton((int)DialogButtonType.Positive, "OK", (s, e) => listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
			SetButton((int)DialogButtonType.Negative, "Cancel", null);
		}
		public DatePicker DatePicker { get; }
		public partial interface IOnDateSetListener : Android.Runtime.IJavaObject { void OnDateSet(DatePicker view, int year, int month, int dayOfMonth); }
	}

	public partial class TimePickerDialog : AlertDialog
	{
		/// <summary>
		/// The is24HourView argument is ignored here, while on Android it chooses between a 24-hour
		/// clock and an AM/PM clock.
		/// </summary>
		public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
		{
			TimePicker = new TimePicker(context) { Hour = hourOfDay, Minute = minute };
			SetView(TimePicker);
			SetButton((int)DialogButtonType.Positive, "OK", (s, e) => listener?.OnTimeSet(TimePicker, TimePicker.Hour, TimePicker.Minute));
			SetButton((int)DialogButtonType.Negative, "Cancel", null);
		}
		public TimePicker TimePicker { get; }
		public partial interface IOnTimeSetListener : Android.Runtime.IJavaObject { void OnTimeSet(TimePicker view, int hourOfDay, int minute); }
	}
}
