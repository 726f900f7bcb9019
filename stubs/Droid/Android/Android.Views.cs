// Stand-in for the Android OS/device part (Mono.Android Android.Views), not the original: views keep their state (id, visibility,
// enabled, focus, tag, layout parameters, children), raise their events, and lay out in a plain one-row-per-view order.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
	[Flags]
	public enum GravityFlags
	{
		NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Center = 17, Top = 48, Bottom = 80,
		FillHorizontal = 7, FillVertical = 112, Fill = 119, Start = 8388611, End = 8388613, ClipHorizontal = 8, ClipVertical = 128
	}
	public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }
	public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }
	public enum DrawingCacheQuality { Auto = 0, Low = 524288, High = 1048576 }
	public enum DescendantFocusability { BeforeDescendants = 131072, AfterDescendants = 262144, BlockDescendants = 393216 }
	public enum WindowFeatures { NoTitle = 1, ActionBar = 8, ActionBarOverlay = 9 }
	[Flags] public enum SoftInput { StateUnspecified = 0, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, AdjustResize = 16, AdjustPan = 32 }
	[Flags] public enum WindowManagerFlags { None = 0, KeepScreenOn = 128, Fullscreen = 1024, Secure = 8192 }
	[Flags] public enum MetaKeyStates { None = 0, ShiftOn = 1, AltOn = 2 }
	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4 }
	public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }
	public enum Keycode
	{
		Unknown = 0, Back = 4, Num0 = 7, Num1 = 8, Num2 = 9, Num3 = 10, Num4 = 11, Num5 = 12, Num6 = 13, Num7 = 14, Num8 = 15, Num9 = 16,
		DpadUp = 19, DpadDown = 20, DpadLeft = 21, DpadRight = 22, A = 29, Tab = 61, Space = 62, Enter = 66, Del = 67, Menu = 82, Search = 84
	}
	[Flags] public enum ShowAsAction { Never = 0, IfRoom = 1, Always = 2, WithText = 4, CollapseActionView = 8 }

	public partial interface IViewParent : IJavaObject { IViewParent Parent { get; } }

	public partial class View : Java.Lang.Object
	{
		public const int NoId = -1;
		Dictionary<int, Java.Lang.Object> _keyedTags;
		ViewStates _visibility;

		public View(Context context) { Context = context; }
		public View(Context context, IAttributeSet attrs) : this(context) { }
		public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
		public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
		protected View(IntPtr javaReference, JniHandleOwnership transfer) { }

		public Context Context { get; }
		public Resources Resources => Context?.Resources ?? Resources.System;
		public virtual int Id { get; set; } = NoId;
		public virtual ViewStates Visibility
		{
			get => _visibility;
			set { if (_visibility == value) return; _visibility = value; VisibilityChanged?.Invoke(this, EventArgs.Empty); }
		}
		/// <summary>Raised when Visibility changes (for the stand-in's own use).</summary>
		public event EventHandler VisibilityChanged;
		public virtual bool Enabled { get; set; } = true;
		public bool Clickable { get; set; }
		public bool LongClickable { get; set; }
		public virtual bool Focusable { get; set; }
		public bool FocusableInTouchMode { get; set; }
		public bool Selected { get; set; }
		public bool Activated { get; set; }
		public Java.Lang.Object Tag { get; set; }
		public Java.Lang.Object GetTag(int key) => _keyedTags != null && _keyedTags.TryGetValue(key, out var v) ? v : null;
		public void SetTag(int key, Java.Lang.Object tag) => (_keyedTags ??= new Dictionary<int, Java.Lang.Object>())[key] = tag;
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public IViewParent Parent { get; internal set; }
		public string ContentDescription { get; set; }
		public Java.Lang.ICharSequence ContentDescriptionFormatted { get => ContentDescription == null ? null : new Java.Lang.String(ContentDescription); set => ContentDescription = value?.ToString(); }
		public float Alpha { get; set; } = 1;
		public float Elevation { get; set; }
		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }
		public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
		public Drawable Background { get; set; }
		public void SetBackgroundResource(int resid) => Background = new Drawable { ResourceId = resid };
		public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
		public void SetBackgroundDrawable(Drawable d) => Background = d;
		public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;
		public void SetMinimumWidth(int minWidth) => MinimumWidth = minWidth;
		public int MinimumHeight { get; private set; }
		public int MinimumWidth { get; private set; }
		/// <summary>
		/// Empty in this stub, unlike Android, which uses the flag to apply system-window insets as
		/// padding.
		/// </summary>
		public void SetFitsSystemWindows(bool fitSystemWindows) { }
		public DrawingCacheQuality DrawingCacheQuality { get; set; }
		public bool HorizontalScrollBarEnabled { get; set; }
		public bool VerticalScrollBarEnabled { get; set; }
		/// <summary>
		/// Invalidate and RequestLayout do nothing here, unlike Android, which schedules a redraw
		/// or a new layout pass.
		/// </summary>
		public void Invalidate() { }
		public void RequestLayout() { }

		// measuring: no rendering here, sizes are plain numbers (one row of RowHeight per view, full screen width)
		public const int RowHeight = 48;
		/// <summary>
		/// Real Android reports the size from the last layout pass, which is 0 before layout; this
		/// stub computes it directly from positive layout-parameter sizes, otherwise the full
		/// display width, or 48 pixels per non-Gone row with MinimumHeight as a floor.
		/// </summary>
		public int Width => LayoutParameters != null && LayoutParameters.Width > 0 ? LayoutParameters.Width : Resources.DisplayMetrics.WidthPixels;
		public int Height => Visibility == ViewStates.Gone ? 0 : LayoutParameters != null && LayoutParameters.Height > 0 ? LayoutParameters.Height : Math.Max(MinimumHeight, RowHeight * Rows());
		public int MeasuredWidth { get; private set; }
		public int MeasuredHeight { get; private set; }
		/// <summary>
		/// Both measure specs are ignored, unlike Android, which passes them to OnMeasure and lets
		/// the view choose its size within them.
		/// </summary>
		public void Measure(int widthMeasureSpec, int heightMeasureSpec) { MeasuredWidth = Width; MeasuredHeight = Height; }
		int Rows() => this is ViewGroup g ? Math.Max(1, Enumerable.Range(0, g.ChildCount).Select(g.GetChildAt).Where(c => c.Visibility != ViewStates.Gone).Sum(c => c.Rows())) : 1;

		public View RootView { get { View v = this; while (v.Parent is View p) v = p; return v; } }
		internal Window OwnerWindow;
		internal Window FindWindow() => RootView.OwnerWindow;
		public bool IsAttachedToWindow => FindWindow() != null;
		public IBinder WindowToken => FindWindow()?.Token;
		public bool IsShown { get { for (View v = this; v != null; v = v.Parent as View) if (v.Visibility != ViewStates.Visible) return false; return IsAttachedToWindow; } }

		/// <summary>The view's rectangle in the plain one-row-per-view layout (screen coordinates); false if not shown.</summary>
		public bool GetGlobalVisibleRect(Rect r)
		{
			var order = new List<View>();
			void Walk(View v) { if (v.Visibility == ViewStates.Gone) return; order.Add(v); if (v is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) Walk(g.GetChildAt(i)); }
			Walk(RootView);
			int index = order.IndexOf(this);
			if (index < 0 || !IsShown) return false;
			int last = index;
			for (int i = index + 1; i < order.Count && IsAncestorOf(this, order[i]); i++) last = i;
			r.Set(0, index * RowHeight, Resources.DisplayMetrics.WidthPixels, (last + 1) * RowHeight);
			return true;
		}
		static bool IsAncestorOf(View a, View v) { for (var p = v.Parent as View; p != null; p = p.Parent as View) if (p == a) return true; return false; }
		public void GetLocationOnScreen(int[] location) { var r = new Rect(); GetGlobalVisibleRect(r); location[0] = r.Left; location[1] = r.Top; }

		// focus
		public bool IsFocused => FindWindow()?.CurrentFocus == this;
		public bool HasFocus => FindWindow()?.CurrentFocus is View f && (f == this || IsAncestorOf(this, f));
		public event EventHandler<FocusChangeEventArgs> FocusChange;
		public bool RequestFocus() => RequestFocus(FocusSearchDirection.Down, null);
		public virtual bool RequestFocus(FocusSearchDirection direction, Rect previouslyFocusedRect)
		{
			if (!Focusable || !Enabled || Visibility != ViewStates.Visible) return false;
			var w = FindWindow();
			if (w == null) return false;
			w.SetFocus(this);
			return true;
		}
		public virtual void ClearFocus() { var w = FindWindow(); if (w != null && w.CurrentFocus == this) w.SetFocus(null); }
		internal void RaiseFocusChange(bool hasFocus) => FocusChange?.Invoke(this, new FocusChangeEventArgs(false, hasFocus));
		public virtual IList<View> GetFocusables(FocusSearchDirection direction)
		{
			var list = new List<View>();
			AddFocusables(list);
			return list;
		}
		internal virtual void AddFocusables(List<View> list) { if (Focusable && Visibility == ViewStates.Visible) list.Add(this); }

		// events
		EventHandler _click;
		/// <summary>As Xamarin's, adding a handler sets the click listener, so the view becomes clickable.</summary>
		public event EventHandler Click { add { _click += value; Clickable = true; } remove => _click -= value; }
		public event EventHandler<LongClickEventArgs> LongClick;
		public event EventHandler<KeyEventArgs> KeyPress;
		public event EventHandler<TouchEventArgs> Touch;
		IOnClickListener _onClick;
		public void SetOnClickListener(IOnClickListener l) { _onClick = l; Clickable = true; }
		public bool HasOnClickListeners => _click != null || _onClick != null;
		/// <summary>
		/// Android's PerformClick calls the click listener without checking Enabled; this stub
		/// returns false for a disabled view and calls both the listener and the Click handlers.
		/// </summary>
		public virtual bool PerformClick()
		{
			if (!Enabled) return false;
			bool handled = false;
			if (_onClick != null) { _onClick.OnClick(this); handled = true; }
			if (_click != null) { _click(this, EventArgs.Empty); handled = true; }
			return handled;
		}
		public bool CallOnClick() => PerformClick();
		public virtual bool PerformLongClick()
		{
			if (!Enabled || LongClick == null) return false;
			var args = new LongClickEventArgs(true);
			LongClick(this, args);
			return args.Handled;
		}
		public virtual bool DispatchTouchEvent(MotionEvent e)
		{
			if (Touch == null) return false;
			var args = new TouchEventArgs(true, e);
			Touch(this, args);
			return args.Handled;
		}
		/// <summary>Delivers a key to the view: KeyPress handlers first, then the view's own key handling (OnKeyDown/OnKeyUp).</summary>
		public virtual bool DispatchKeyEvent(KeyEvent e)
		{
			if (KeyPress != null && Enabled)
			{
				var args = new KeyEventArgs(true, e.KeyCode, e);
				KeyPress(this, args);
				if (args.Handled) return true;
			}
			return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : e.Action == KeyEventActions.Up && OnKeyUp(e.KeyCode, e);
		}
		public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;
		public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e) => false;

		public bool Post(Action action) { UiThread.Post(action); return true; }
		public bool Post(Java.Lang.IRunnable action) { UiThread.Post(action.Run); return true; }
		public bool PostDelayed(Action action, long delayMillis) { UiThread.PostDelayed(action, delayMillis); return true; }

		public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(v => v.Id == id);
		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
		public View FindViewWithTag(Java.Lang.Object tag) => FindViewTraversal(v => Equals(v.Tag, tag));
		internal virtual View FindViewTraversal(Func<View, bool> match) => match(this) ? this : null;

		public override string ToString() => GetType().Name + "{" + (Id == NoId ? "" : ResourceIdManager.GetName(Id) ?? Id.ToString()) + "}";

		public partial interface IOnClickListener : IJavaObject { void OnClick(View v); }
		public partial class KeyEventArgs : EventArgs
		{
			public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
			public bool Handled { get; set; }
			public Keycode KeyCode { get; }
			public KeyEvent Event { get; }
		}
		public partial class LongClickEventArgs : EventArgs { public LongClickEventArgs(bool handled) { Handled = handled; } public bool Handled { get; set; } }
		public partial class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}
		public partial class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs(bool handled, bool hasFocus) { Handled = handled; HasFocus = hasFocus; }
			public bool Handled { get; set; }
			public bool HasFocus { get; }
		}
		public static partial class MeasureSpec
		{
			public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
			public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
			public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xC0000000));
		}
	}

	public partial class ViewGroup : View, IViewParent
	{
		readonly List<View> _children = new List<View>();
		public ViewGroup(Context context) : base(context) { }
		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
		public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
		protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		IViewParent IViewParent.Parent => Parent;
		public DescendantFocusability DescendantFocusability { get; set; } = DescendantFocusability.BeforeDescendants;
		public int ChildCount => _children.Count;
		public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;
		public int IndexOfChild(View child) => _children.IndexOf(child);
		public event EventHandler<ChildViewAddedEventArgs> ChildViewAdded;
		public event EventHandler<ChildViewRemovedEventArgs> ChildViewRemoved;

		public virtual void AddView(View child) => AddView(child, -1);
		public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
		public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
		public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));
		/// <summary>
		/// An index past the child count appends here, unlike Android, which throws
		/// IndexOutOfBoundsException.
		/// </summary>
		public virtual void AddView(View child, int index, LayoutParams @params)
		{
			if (child == null) throw new Java.Lang.IllegalArgumentException("Cannot add a null child view to a ViewGroup");
			if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
			child.LayoutParameters = @params;
			if (index < 0 || index > _children.Count) _children.Add(child); else _children.Insert(index, child);
			child.Parent = this;
			ChildViewAdded?.Invoke(this, new ChildViewAddedEventArgs(this, child));
		}
		public virtual void RemoveView(View view) { int i = _children.IndexOf(view); if (i >= 0) RemoveViewAt(i); }
		public virtual void RemoveViewAt(int index)
		{
			var child = _children[index];
			child.ClearFocusIn();
			_children.RemoveAt(index);
			child.Parent = null;
			ChildViewRemoved?.Invoke(this, new ChildViewRemovedEventArgs(this, child));
		}
		public virtual void RemoveViews(int start, int count) { for (int i = 0; i < count; i++) RemoveViewAt(start); }
		public virtual void RemoveAllViews() { while (_children.Count > 0) RemoveViewAt(_children.Count - 1); }

		protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
		/// <summary>Layout parameters from a layout file's layout_* attributes.</summary>
		public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);

		public override bool RequestFocus(FocusSearchDirection direction, Rect previouslyFocusedRect)
		{
			if (DescendantFocusability == DescendantFocusability.BlockDescendants) return base.RequestFocus(direction, previouslyFocusedRect);
			if (DescendantFocusability == DescendantFocusability.BeforeDescendants && base.RequestFocus(direction, previouslyFocusedRect)) return true;
			return OnRequestFocusInDescendants((int)direction, previouslyFocusedRect) && HasFocus || base.RequestFocus(direction, previouslyFocusedRect);
		}
		protected virtual bool OnRequestFocusInDescendants(int direction, Rect previouslyFocusedRect)
		{
			foreach (var c in _children.ToList())
				if (c.Visibility == ViewStates.Visible && c.RequestFocus((FocusSearchDirection)direction, previouslyFocusedRect)) return true;
			return false;
		}
		internal override void AddFocusables(List<View> list)
		{
			base.AddFocusables(list);
			if (DescendantFocusability != DescendantFocusability.BlockDescendants && Visibility == ViewStates.Visible)
				foreach (var c in _children) foreach (var f in c.GetFocusables(FocusSearchDirection.Down)) if (!list.Contains(f)) list.Add(f);
		}
		internal override View FindViewTraversal(Func<View, bool> match)
		{
			if (match(this)) return this;
			foreach (var c in _children.ToList()) { var v = c.FindViewTraversal(match); if (v != null) return v; }
			return null;
		}

		public partial class LayoutParams : Java.Lang.Object
		{
			public const int FillParent = -1, MatchParent = -1, WrapContent = -2;
			public LayoutParams(int width, int height) { Width = width; Height = height; }
			public LayoutParams(LayoutParams source) { Width = source.Width; Height = source.Height; }
			public LayoutParams(Context c, IAttributeSet attrs) { Width = Size(attrs, "layout_width"); Height = Size(attrs, "layout_height"); }
			public int Width { get; set; }
			public int Height { get; set; }
			internal static int Size(IAttributeSet attrs, string name)
			{
				var v = attrs?.GetAttributeValue(null, name);
				switch (v) { case null: case "wrap_content": return WrapContent; case "match_parent": case "fill_parent": return MatchParent; }
				return (int)Resources.ParseDimension(Resources.System.ResolveValue(v));
			}
		}
		public partial class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height) { }
			public MarginLayoutParams(LayoutParams source) : base(source) { }
			public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
			{
				int all = Dim(attrs, "layout_margin");
				LeftMargin = Dim(attrs, "layout_marginLeft", Dim(attrs, "layout_marginStart", all));
				RightMargin = Dim(attrs, "layout_marginRight", Dim(attrs, "layout_marginEnd", all));
				TopMargin = Dim(attrs, "layout_marginTop", all);
				BottomMargin = Dim(attrs, "layout_marginBottom", all);
			}
			static int Dim(IAttributeSet attrs, string name, int def = 0) { var v = attrs?.GetAttributeValue(null, name); return v == null ? def : (int)Resources.ParseDimension(Resources.System.ResolveValue(v)); }
			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }
			public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
		}
		public partial class ChildViewAddedEventArgs : EventArgs { public ChildViewAddedEventArgs(View parent, View child) { Parent = parent; Child = child; } public View Parent { get; } public View Child { get; } }
		public partial class ChildViewRemovedEventArgs : EventArgs { public ChildViewRemovedEventArgs(View parent, View child) { Parent = parent; Child = child; } public View Parent { get; } public View Child { get; } }
	}

	static class ViewFocusExtensions
	{
		internal static void ClearFocusIn(this View v) { var w = v.FindWindow(); if (w?.CurrentFocus != null && (w.CurrentFocus == v || v.HasFocus)) w.SetFocus(null); }
	}

	public partial class MotionEvent : Java.Lang.Object
	{
		public MotionEventActions Action { get; private set; }
		public MotionEventActions ActionMasked => Action;
		public float RawX { get; private set; }
		public float RawY { get; private set; }
		/// <summary>
		/// GetX and GetY return the raw screen coordinates here, unlike Android, which gives
		/// coordinates relative to the view receiving the event; Obtain also ignores metaState.
		/// </summary>
		public float GetX() => RawX;
		public float GetY() => RawY;
		public long DownTime { get; private set; }
		public long EventTime { get; private set; }
		public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState)
			=> new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, RawX = x, RawY = y };
		/// <summary>
		/// Empty here, unlike Android, which returns the event to a shared pool.
		/// </summary>
		public void Recycle() { }
	}

	public partial class KeyEvent : Java.Lang.Object
	{
		public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
		/// <summary>
		/// Always 0 in this stub, unlike Android, where held keys report a growing repeat count.
		/// </summary>
		public int RepeatCount => 0;
	}

	/// <summary>A window (an activity's or a dialog's): DecorView holds the content view; the window tracks the focused view.</summary>
	public partial class Window : Java.Lang.Object
	{
		readonly FrameLayoutRoot _decor;
		public Window(Context context) { Context = context; _decor = new FrameLayoutRoot(context) { OwnerWindow = this }; }
		public Context Context { get; }
		public View DecorView => _decor;
		public View CurrentFocus { get; private set; }
		internal IBinder Token { get; } = new WindowToken();
		public int LayoutWidth { get; private set; } = ViewGroup.LayoutParams.MatchParent;
		public int LayoutHeight { get; private set; } = ViewGroup.LayoutParams.WrapContent;
		public SoftInput SoftInputMode { get; private set; }
		public WindowManagerFlags Flags { get; private set; }
		public void SetContentView(int layoutResID) { Clear(); LayoutInflater.From(Context).Inflate(layoutResID, _decor, true); }
		public void SetContentView(View view) { Clear(); _decor.AddView(view); }
		void Clear() { SetFocus(null); _decor.RemoveAllViews(); }
		public View FindViewById(int id) => _decor.FindViewById(id);
		internal void SetFocus(View v)
		{
			var old = CurrentFocus;
			if (old == v) return;
			CurrentFocus = v;
			old?.RaiseFocusChange(false);
			v?.RaiseFocusChange(true);
		}
		public void SetLayout(int width, int height) { LayoutWidth = width; LayoutHeight = height; }
		/// <summary>
		/// Always true and the feature is not recorded, unlike Android, which applies the feature
		/// and can return false or throw once content is set.
		/// </summary>
		public bool RequestFeature(WindowFeatures featureId) => true;
		public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
		public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
		public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
		/// <summary>
		/// SetBackgroundDrawable, SetBackgroundDrawableResource and SetStatusBarColor do nothing
		/// here, unlike Android, which changes the window's appearance.
		/// </summary>
		public void SetBackgroundDrawable(Drawable drawable) { }
		public void SetBackgroundDrawableResource(int resId) { }
		public void SetStatusBarColor(Color color) { }
		sealed class FrameLayoutRoot : Android.Widget.FrameLayout { public FrameLayoutRoot(Context c) : base(c) { } }
	}

	public partial interface IWindowManager : IJavaObject { Display DefaultDisplay { get; } }
	sealed class WindowManager : Java.Lang.Object, IWindowManager
	{
		internal static readonly WindowManager Instance = new WindowManager();
		public Display DefaultDisplay { get; } = new Display();
	}
	public partial class Display : Java.Lang.Object
	{
		public void GetMetrics(DisplayMetrics outMetrics) { var m = Resources.System.DisplayMetrics; outMetrics.WidthPixels = m.WidthPixels; outMetrics.HeightPixels = m.HeightPixels; outMetrics.Density = m.Density; }
		public void GetSize(Point outSize) { outSize.X = Resources.System.DisplayMetrics.WidthPixels; outSize.Y = Resources.System.DisplayMetrics.HeightPixels; }
	}

	public partial interface IMenuItem : IJavaObject
	{
		int ItemId { get; }
		int GroupId { get; }
		int Order { get; }
		Java.Lang.ICharSequence TitleFormatted { get; }
		bool IsVisible { get; }
		bool IsEnabled { get; }
		bool IsChecked { get; }
		IMenuItem SetTitle(string title);
		IMenuItem SetVisible(bool visible);
		IMenuItem SetEnabled(bool enabled);
		IMenuItem SetChecked(bool @checked);
		IMenuItem SetIcon(int iconRes);
		void SetShowAsAction(ShowAsAction actionEnum);
	}
	public partial interface IMenu : IJavaObject
	{
		IMenuItem Add(string title);
		IMenuItem Add(int groupId, int itemId, int order, string title);
		IMenuItem FindItem(int id);
		IMenuItem GetItem(int index);
		int Size();
		void Clear();
		void RemoveItem(int id);
		bool HasVisibleItems { get; }
	}

	/// <summary>A menu (options menu, toolbar menu): items in order.</summary>
	public partial class MenuBuilder : Java.Lang.Object, IMenu
	{
		readonly List<MenuItemImpl> _items = new List<MenuItemImpl>();
		public MenuBuilder(Context context) { Context = context; }
		public Context Context { get; }
		public IMenuItem Add(string title) => Add(0, 0, 0, title);
		public IMenuItem Add(int groupId, int itemId, int order, string title)
		{
			var item = new MenuItemImpl(groupId, itemId, order, title);
			int i = _items.FindIndex(x => x.Order > order);
			if (i < 0) _items.Add(item); else _items.Insert(i, item);
			return item;
		}
		public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);
		public IMenuItem GetItem(int index) => _items[index];
		public int Size() => _items.Count;
		public void Clear() => _items.Clear();
		public void RemoveItem(int id) => _items.RemoveAll(i => i.ItemId == id);
		public bool HasVisibleItems => _items.Any(i => i.IsVisible);

		sealed class MenuItemImpl : Java.Lang.Object, IMenuItem
		{
			string _title;
			public MenuItemImpl(int groupId, int itemId, int order, string title) { GroupId = groupId; ItemId = itemId; Order = order; _title = title; }
			public int ItemId { get; }
			public int GroupId { get; }
			public int Order { get; }
			public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.String(_title);
			public bool IsVisible { get; private set; } = true;
			public bool IsEnabled { get; private set; } = true;
			public bool IsChecked { get; private set; }
			public IMenuItem SetTitle(string title) { _title = title; return this; }
			public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
			public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
			public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }
			/// <summary>
			/// SetIcon and SetShowAsAction ignore their arguments here, unlike Android, which
			/// stores the icon and the action-bar placement.
			/// </summary>
			public IMenuItem SetIcon(int iconRes) => this;
			public void SetShowAsAction(ShowAsAction actionEnum) { }
			public override string ToString() => _title;
		}
	}
}

namespace Android.Views.InputMethods
{
	[Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
	[Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

	/// <summary>The soft keyboard: only whether it is shown (the device stand-in takes typed text directly).</summary>
	public partial class InputMethodManager : Java.Lang.Object
	{
		internal static readonly InputMethodManager Instance = new InputMethodManager();
		public bool IsKeyboardShown { get; private set; }
		/// <summary>
		/// The view and flags are ignored and the call always succeeds, unlike Android, which
		/// returns false when the view is not the one the input method is serving.
		/// </summary>
		public bool ShowSoftInput(View view, ShowFlags flags) { IsKeyboardShown = true; return true; }
		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { if (windowToken == null) return false; IsKeyboardShown = false; return true; }
		/// <summary>
		/// Both flag sets are ignored here, unlike Android, where they decide whether the keyboard
		/// is shown or hidden.
		/// </summary>
		public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsKeyboardShown = !IsKeyboardShown;
		public bool IsActive => IsKeyboardShown;
	}
}
