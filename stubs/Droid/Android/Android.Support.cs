// Stand-in for the Android OS/device part (Xamarin.Android.Support v4/v7/Design), not the original: fragments and dialog
// fragments with their lifecycle, the AppCompat activity and toolbar, and a RecyclerView that shows every item (no scrolling).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
	public partial class Fragment : Java.Lang.Object
	{
		FragmentManager _childManager;
		public Fragment() { }
		protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) { }
		public FragmentActivity Activity { get; internal set; }
		public Context Context => Activity;
		public Android.Views.View View { get; internal set; }
		public Bundle Arguments { get; set; }
		public bool RetainInstance { get; set; }
		public string Tag { get; internal set; }
		public int Id { get; internal set; }
		public bool IsAdded { get; internal set; }
		public bool IsResumed { get; internal set; }
		public bool IsVisible => IsAdded && View != null && View.IsShown;
		public FragmentManager FragmentManager { get; internal set; }
		/// <summary>
		/// Built from the activity's state at first use and never sent lifecycle changes by this
		/// fragment. On Android, child fragments follow their parent fragment's state.
		/// </summary>
		public FragmentManager ChildFragmentManager => _childManager ??= new FragmentManager(Activity);
		public Android.Content.Res.Resources Resources => Activity?.Resources ?? Android.Content.Res.Resources.System;
		public string GetString(int resId) => Resources.GetString(resId);
		internal ActivityStateLevel Level;

		public virtual void OnAttach(Context context) { }
		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated(Android.Views.View view, Bundle savedInstanceState) { }
		public virtual void OnActivityCreated(Bundle savedInstanceState) { }
		public virtual void OnStart() { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroyView() { }
		public virtual void OnDestroy() { }
		public virtual void OnDetach() { }
		public virtual void OnSaveInstanceState(Bundle outState) { }
		public void StartActivity(Intent intent) => Activity.StartActivity(intent);
		internal virtual LayoutInflater GetLayoutInflater(Bundle savedInstanceState) => LayoutInflater.From(Activity);
		internal virtual void AfterViewCreated() { }
	}

	enum ActivityStateLevel { None, Created, Started, Resumed }

	public partial class DialogFragment : Fragment, IDialogInterfaceOnDismissListener, IDialogInterfaceOnCancelListener
	{
		bool _viewDestroyed, _dismissed;
		public DialogFragment() { }
		protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public Android.App.Dialog Dialog { get; private set; }
		public bool ShowsDialog { get; set; } = true;
		public bool Cancelable { get; set; } = true;
		public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new Android.App.Dialog(Activity);
		public override void OnCreate(Bundle savedInstanceState) { base.OnCreate(savedInstanceState); ShowsDialog = Id == 0; }
		public virtual void Show(FragmentManager manager, string tag) { _dismissed = false; manager.BeginTransaction().Add(this, tag).Commit(); }
		public virtual int Show(FragmentTransaction transaction, string tag) { _dismissed = false; transaction.Add(this, tag); return transaction.Commit(); }
		public virtual void Dismiss() => DismissInternal();
		public virtual void DismissAllowingStateLoss() => DismissInternal();
		void DismissInternal()
		{
			if (_dismissed) return;
			_dismissed = true;
			Dialog?.Dismiss();
			FragmentManager?.BeginTransaction().Remove(this).Commit();
		}
		public virtual void OnDismiss(IDialogInterface dialog) { if (!_viewDestroyed) DismissInternal(); }
		public virtual void OnCancel(IDialogInterface dialog) { }
		internal override LayoutInflater GetLayoutInflater(Bundle savedInstanceState)
		{
			if (ShowsDialog && Dialog == null)
			{
				_viewDestroyed = false;
				Dialog = OnCreateDialog(savedInstanceState);
				Dialog.SetCancelable(Cancelable);
				Dialog.SetOnDismissListener(this);
				Dialog.SetOnCancelListener(this);
			}
			return base.GetLayoutInflater(savedInstanceState);
		}
		internal override void AfterViewCreated() { if (Dialog != null && View != null) Dialog.SetContentView(View); }
		public override void OnStart() { base.OnStart(); if (Dialog != null) { _viewDestroyed = false; Dialog.Show(); } }
		public override void OnStop() { base.OnStop(); Dialog?.Hide(); }
		public override void OnDestroyView()
		{
			base.OnDestroyView();
			if (Dialog != null) { _viewDestroyed = true; Dialog.Dismiss(); Dialog = null; }
		}
	}

	/// <summary>The fragments of an activity; transactions run on the UI thread after Commit (as on the device).</summary>
	public partial class FragmentManager : Java.Lang.Object
	{
		readonly List<Fragment> _fragments = new List<Fragment>();
		internal FragmentManager(FragmentActivity activity)
		{
			Activity = activity;
			var state = activity?.State ?? Android.App.ActivityState.None;
			Level = state == Android.App.ActivityState.Resumed ? ActivityStateLevel.Resumed : state == Android.App.ActivityState.Started || state == Android.App.ActivityState.Paused ? ActivityStateLevel.Started
				: state == Android.App.ActivityState.Created || state == Android.App.ActivityState.Stopped ? ActivityStateLevel.Created : ActivityStateLevel.None;
		}
		internal FragmentActivity Activity { get; }
		public IList<Fragment> Fragments => _fragments.ToList();
		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
		public Fragment FindFragmentByTag(string tag) => _fragments.LastOrDefault(f => f.Tag == tag);
		public Fragment FindFragmentById(int id) => _fragments.LastOrDefault(f => f.Id == id);
		/// <summary>
		/// Does nothing here, while Android runs the pending transactions at once and returns
		/// whether any ran. Committed transactions run only when the UI thread reaches their posted
		/// action.
		/// </summary>
		public bool ExecutePendingTransactions() => false;
		public int BackStackEntryCount => 0;
		public void PopBackStack() { }

		internal void Add(Fragment f, int containerId, string tag)
		{
			f.Activity = Activity; f.FragmentManager = this; f.Id = containerId; f.Tag = tag; f.IsAdded = true;
			_fragments.Add(f);
			f.OnAttach(Activity);
			f.OnCreate(null);
			var container = containerId == 0 ? null : Activity.FindViewById<ViewGroup>(containerId);
			if (containerId != 0 && container == null) throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + containerId.ToString("x") + " for fragment " + f.GetType().Name);
			var view = f.OnCreateView(f.GetLayoutInflater(null), container, null);
			f.View = view;
			if (view != null) { container?.AddView(view); f.OnViewCreated(view, null); }
			f.AfterViewCreated();
			f.OnActivityCreated(null);
			f.Level = ActivityStateLevel.Created;
			MoveTo(f, Level);
		}

		internal void Remove(Fragment f)
		{
			if (!_fragments.Remove(f)) return;
			MoveTo(f, ActivityStateLevel.Created);
			if (f.View?.Parent is ViewGroup parent) parent.RemoveView(f.View);
			f.OnDestroyView();
			f.View = null;
			f.OnDestroy();
			f.OnDetach();
			f.IsAdded = false;
			f.Level = ActivityStateLevel.None;
		}

		ActivityStateLevel Level;
		internal void Dispatch(ActivityStateLevel level)
		{
			Level = level;
			foreach (var f in _fragments.ToList()) MoveTo(f, level);
		}
		internal void DestroyAll() { foreach (var f in _fragments.ToList()) Remove(f); }

		static void MoveTo(Fragment f, ActivityStateLevel level)
		{
			while (f.Level < level)
			{
				f.Level++;
				if (f.Level == ActivityStateLevel.Started) f.OnStart();
				else if (f.Level == ActivityStateLevel.Resumed) { f.OnResume(); f.IsResumed = true; }
			}
			while (f.Level > level && f.Level > ActivityStateLevel.Created)
			{
				if (f.Level == ActivityStateLevel.Resumed) { f.OnPause(); f.IsResumed = false; }
				else if (f.Level == ActivityStateLevel.Started) f.OnStop();
				f.Level--;
			}
		}
	}

	public partial class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager _manager;
		readonly List<Action> _ops = new List<Action>();
		internal FragmentTransaction(FragmentManager manager) { _manager = manager; }
		public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
		public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { _ops.Add(() => _manager.Add(fragment, containerViewId, tag)); return this; }
		public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
		public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
		public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
		{
			_ops.Add(() => { foreach (var f in _manager.Fragments.Where(f => f.Id == containerViewId)) _manager.Remove(f); _manager.Add(fragment, containerViewId, tag); });
			return this;
		}
		public FragmentTransaction Remove(Fragment fragment) { _ops.Add(() => _manager.Remove(fragment)); return this; }
		/// <summary>
		/// The back stack is not kept. This call is ignored, BackStackEntryCount stays 0 and
		/// PopBackStack does nothing, while Android records transactions and reverses them.
		/// </summary>
		public FragmentTransaction AddToBackStack(string name) => this;
		public FragmentTransaction SetTransition(int transit) => this;
		/// <summary>
		/// Returns 0 whether or not AddToBackStack was called. Android returns the back stack
		/// entry's id, or a negative number when the transaction is not on the back stack.
		/// </summary>
		public int Commit() { var ops = _ops.ToList(); UiThread.Post(() => { foreach (var op in ops) op(); }); return 0; }
		public int CommitAllowingStateLoss() => Commit();
		public void CommitNow() { foreach (var op in _ops) op(); }
	}

	public partial class FragmentActivity : Android.App.Activity
	{
		FragmentManager _fm;
		public FragmentActivity() { }
		protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public FragmentManager SupportFragmentManager => _fm ??= new FragmentManager(this);
		protected override void OnStart() { base.OnStart(); _fm?.Dispatch(ActivityStateLevel.Started); }
		protected override void OnResume() { base.OnResume(); _fm?.Dispatch(ActivityStateLevel.Resumed); }
		protected override void OnPause() { _fm?.Dispatch(ActivityStateLevel.Started); base.OnPause(); }
		protected override void OnStop() { _fm?.Dispatch(ActivityStateLevel.Created); base.OnStop(); }
		protected override void OnDestroy() { _fm?.DestroyAll(); base.OnDestroy(); }
	}

	public static partial class ActivityCompat
	{
		public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
	}
}

namespace Android.Support.V4.Content
{
	public static partial class ContextCompat
	{
		/// <summary>
		/// Always Granted in this stub, while Android checks whether the app holds the permission.
		/// </summary>
		public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) => Android.Content.PM.Permission.Granted;
		public static Android.Graphics.Color GetColor(Context context, int id) => context.Resources.GetColor(id);
		public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
	}
}

namespace Android.Support.V4.View { public static partial class ViewCompat { public static void SetElevation(Android.Views.View view, float elevation) => view.Elevation = elevation; } }
namespace Android.Support.V4.Widget { public partial class NestedScrollView : Android.Widget.FrameLayout { public NestedScrollView(Context context) : base(context) { } public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { } } }
namespace Android.Support.Design.Widget
{
	public partial class TextInputLayout : Android.Widget.LinearLayout
	{
		public TextInputLayout(Context context) : base(context) { Orientation = Android.Widget.Orientation.Vertical; }
		/// <summary>
		/// The attributes are not read, so a hint set in the layout file is lost. Android's
		/// TextInputLayout takes its hint and styling from them.
		/// </summary>
		public TextInputLayout(Context context, IAttributeSet attrs) : this(context) { }
		public string Hint { get; set; }
		public string Error { get; set; }
	}
}

namespace Android.Support.V7.App
{
	public partial class ActionBar : Java.Lang.Object
	{
		readonly Android.Support.V7.Widget.Toolbar _toolbar;
		internal ActionBar(Android.Support.V7.Widget.Toolbar toolbar) { _toolbar = toolbar; }
		public string Title { get => _toolbar.Title; set => _toolbar.Title = value; }
		public string Subtitle { get => _toolbar.Subtitle; set => _toolbar.Subtitle = value; }
		public bool IsShowing => _toolbar.Visibility == ViewStates.Visible;
		public bool DisplayHomeAsUp { get; private set; }
		public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUp = showHomeAsUp;
		public void SetHomeButtonEnabled(bool enabled) { }
		public void SetDisplayShowTitleEnabled(bool showTitle) { }
		public void Hide() => _toolbar.Visibility = ViewStates.Gone;
		public void Show() => _toolbar.Visibility = ViewStates.Visible;
	}

	public partial class AppCompatActivity : Android.Support.V4.App.FragmentActivity
	{
		public AppCompatActivity() { }
		protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public ActionBar SupportActionBar { get; private set; }
		/// <summary>Makes the toolbar the activity's action bar: it shows the activity's title and options menu.</summary>
		public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar)
		{
			SupportActionBar = toolbar == null ? null : new ActionBar(toolbar);
			if (toolbar != null) { toolbar.Title = Title; toolbar.ActionBarOf = this; }
		}
	}
}

namespace Android.Support.V7.Widget
{
	public partial class Toolbar : Android.Views.ViewGroup
	{
		MenuBuilder _menu;
		public Toolbar(Context context) : base(context) { }
		public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
		public string Title { get; set; }
		public string Subtitle { get; set; }
		internal Android.App.Activity ActionBarOf;
		/// <summary>The toolbar's own menu; as an activity's action bar it shows the activity's options menu.</summary>
		public IMenu Menu => ActionBarOf?.OptionsMenu ?? (_menu ??= new MenuBuilder(Context));
		public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, _menu ??= new MenuBuilder(Context));
		public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
		public event EventHandler NavigationClick;
		public void SetNavigationIcon(int resId) { }
		/// <summary>Chooses a menu item: an action bar's goes to the activity's OnOptionsItemSelected, else to MenuItemClick.</summary>
		public bool PerformMenuItemClick(IMenuItem item)
		{
			if (ActionBarOf != null) return ActionBarOf.OnOptionsItemSelected(item);
			var args = new MenuItemClickEventArgs(true, item);
			MenuItemClick?.Invoke(this, args);
			return MenuItemClick != null && args.Handled;
		}
		public void PerformNavigationClick() => NavigationClick?.Invoke(this, EventArgs.Empty);
		public partial class MenuItemClickEventArgs : EventArgs
		{
			public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
			public bool Handled { get; set; }
			public IMenuItem Item { get; }
		}
	}

	public static partial class OrientationHelper { public const int Horizontal = 0; public const int Vertical = 1; }

	public partial class CardView : Android.Widget.FrameLayout { public CardView(Context context) : base(context) { } public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { } }

	/// <summary>Shows a view holder for every item (all bound, no scrolling); holders are reused by view type when the data changes.</summary>
	public partial class RecyclerView : Android.Views.ViewGroup
	{
		Adapter _adapter;
		LayoutManager _layout;
		ItemAnimator _animator;
		readonly List<ViewHolder> _holders = new List<ViewHolder>();
		readonly Observer _observer;
		public RecyclerView(Context context) : base(context) { _observer = new Observer(this); }
		public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { _observer = new Observer(this); }
		public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { _observer = new Observer(this); }
		protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _observer = new Observer(this); }

		public bool HasFixedSize { get; set; }
		public int ScrolledToPosition { get; private set; }
		public virtual Adapter GetAdapter() => _adapter;
		public virtual void SetAdapter(Adapter adapter)
		{
			if (_adapter != null) { _adapter.UnregisterAdapterDataObserver(_observer); foreach (var h in _holders) _adapter.OnViewRecycled(h); _adapter.OnDetachedFromRecyclerView(this); }
			_holders.Clear();
			RemoveAllViews();
			_adapter = adapter;
			if (_adapter != null) { _adapter.RegisterAdapterDataObserver(_observer); _adapter.OnAttachedToRecyclerView(this); }
			Refresh();
		}
		public virtual void SwapAdapter(Adapter adapter, bool removeAndRecycleExistingViews) => SetAdapter(adapter);
		public LayoutManager GetLayoutManager() => _layout;
		/// <summary>
		/// Only stored. Items are always added in adapter order, so orientation, reverse layout and
		/// span count have no effect, unlike Android's layout managers.
		/// </summary>
		public virtual void SetLayoutManager(LayoutManager layout) => _layout = layout;
		public ItemAnimator GetItemAnimator() => _animator;
		public void SetItemAnimator(ItemAnimator animator) => _animator = animator;
		/// <summary>
		/// Decorations are ignored here, while Android draws them and adds their offsets around
		/// each item.
		/// </summary>
		public void AddItemDecoration(ItemDecoration decor) { }
		/// <summary>
		/// Only records the position, since every item is shown and nothing scrolls, unlike
		/// Android.
		/// </summary>
		public void ScrollToPosition(int position) => ScrolledToPosition = position;
		public void SmoothScrollToPosition(int position) => ScrolledToPosition = position;
		public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < _holders.Count ? _holders[position] : null;
		public ViewHolder FindViewHolderForLayoutPosition(int position) => FindViewHolderForAdapterPosition(position);
		public ViewHolder GetChildViewHolder(Android.Views.View child) => _holders.FirstOrDefault(h => h.ItemView == child);
		public int GetChildAdapterPosition(Android.Views.View child) => GetChildViewHolder(child)?.AdapterPosition ?? -1;

		/// <summary>Binds every item again, reusing holders of the same view type.</summary>
		void Refresh()
		{
			if (!UiThread.IsCurrent) { UiThread.Post(Refresh); return; }
			var pool = _holders.ToList();
			_holders.Clear();
			RemoveAllViews();
			int count = _adapter?.ItemCount ?? 0;
			for (int i = 0; i < count; i++)
			{
				int type = _adapter.GetItemViewType(i);
				var holder = pool.FirstOrDefault(h => h.ItemViewType == type);
				if (holder != null) pool.Remove(holder); else holder = Create(type);
				Bind(holder, i);
				_holders.Add(holder);
				AddView(holder.ItemView);
			}
			foreach (var h in pool) _adapter?.OnViewRecycled(h);
		}
		ViewHolder Create(int type)
		{
			var holder = _adapter.OnCreateViewHolder(this, type);
			holder.ItemViewType = type;
			return holder;
		}
		void Bind(ViewHolder holder, int position)
		{
			holder.AdapterPosition = holder.LayoutPosition = position;
			holder.ItemId = _adapter.GetItemId(position);
			// Payloads are always an empty list here, so a payload passed to NotifyItemChanged
			// never reaches the adapter as it would on Android.
			_adapter.OnBindViewHolder(holder, position, new List<Java.Lang.Object>());
		}
		void ItemsChanged(int start, int count)
		{
			if (!UiThread.IsCurrent) { UiThread.Post(() => ItemsChanged(start, count)); return; }
			for (int i = start; i < start + count && i < _holders.Count; i++)
			{
				int type = _adapter.GetItemViewType(i);
				if (_holders[i].ItemViewType == type) { Bind(_holders[i], i); continue; }
				var holder = Create(type);
				Bind(holder, i);
				_adapter.OnViewRecycled(_holders[i]);
				RemoveViewAt(i);
				AddView(holder.ItemView, i);
				_holders[i] = holder;
			}
		}

		sealed class Observer : AdapterDataObserver
		{
			readonly RecyclerView _owner;
			public Observer(RecyclerView owner) { _owner = owner; }
			public override void OnChanged() => _owner.Refresh();
			public override void OnItemRangeChanged(int positionStart, int itemCount) => _owner.ItemsChanged(positionStart, itemCount);
			/// <summary>
			/// An insert, remove or move rebinds every item here, while Android rebinds only the
			/// affected positions. Refresh matches reused holders by view type alone, so a holder
			/// may end up bound to a different item.
			/// </summary>
			public override void OnItemRangeInserted(int positionStart, int itemCount) => _owner.Refresh();
			public override void OnItemRangeRemoved(int positionStart, int itemCount) => _owner.Refresh();
			public override void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) => _owner.Refresh();
		}

		public abstract partial class AdapterDataObserver : Java.Lang.Object
		{
			public virtual void OnChanged() { }
			public virtual void OnItemRangeChanged(int positionStart, int itemCount) { }
			public virtual void OnItemRangeInserted(int positionStart, int itemCount) { }
			public virtual void OnItemRangeRemoved(int positionStart, int itemCount) { }
			public virtual void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) { }
		}

		public abstract partial class Adapter : Java.Lang.Object
		{
			readonly List<AdapterDataObserver> _observers = new List<AdapterDataObserver>();
			protected Adapter() { }
			protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) { }
			public abstract int ItemCount { get; }
			public abstract ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType);
			public abstract void OnBindViewHolder(ViewHolder holder, int position);
			public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
			public virtual int GetItemViewType(int position) => 0;
			public virtual long GetItemId(int position) => -1;
			public bool HasStableIds { get; set; }
			public virtual void OnViewRecycled(ViewHolder holder) { }
			public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
			public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
			public void RegisterAdapterDataObserver(AdapterDataObserver observer) { lock (_observers) _observers.Add(observer); }
			public void UnregisterAdapterDataObserver(AdapterDataObserver observer) { lock (_observers) _observers.Remove(observer); }
			void Each(Action<AdapterDataObserver> a) { List<AdapterDataObserver> list; lock (_observers) list = _observers.ToList(); foreach (var o in list) a(o); }
			public void NotifyDataSetChanged() => Each(o => o.OnChanged());
			public void NotifyItemChanged(int position) => Each(o => o.OnItemRangeChanged(position, 1));
			public void NotifyItemChanged(int position, Java.Lang.Object payload) => NotifyItemChanged(position);
			public void NotifyItemRangeChanged(int positionStart, int itemCount) => Each(o => o.OnItemRangeChanged(positionStart, itemCount));
			public void NotifyItemInserted(int position) => Each(o => o.OnItemRangeInserted(position, 1));
			public void NotifyItemRangeInserted(int positionStart, int itemCount) => Each(o => o.OnItemRangeInserted(positionStart, itemCount));
			public void NotifyItemRemoved(int position) => Each(o => o.OnItemRangeRemoved(position, 1));
			public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Each(o => o.OnItemRangeRemoved(positionStart, itemCount));
			public void NotifyItemMoved(int fromPosition, int toPosition) => Each(o => o.OnItemRangeMoved(fromPosition, toPosition, 1));
		}

		public abstract partial class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder(Android.Views.View itemView) { ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null"); }
			protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) { }
			public Android.Views.View ItemView { get; }
			public int AdapterPosition { get; internal set; } = -1;
			public int LayoutPosition { get; internal set; } = -1;
			public int ItemViewType { get; internal set; }
			public long ItemId { get; internal set; } = -1;
			public bool IsRecyclable { get; private set; } = true;
			/// <summary>
			/// Stored but not consulted: Refresh reuses and recycles holders regardless of it,
			/// unlike Android.
			/// </summary>
			public void SetIsRecyclable(bool recyclable) => IsRecyclable = recyclable;
		}

		public abstract partial class LayoutManager : Java.Lang.Object { }
		public abstract partial class ItemAnimator : Java.Lang.Object { }
		public abstract partial class ItemDecoration : Java.Lang.Object { }
	}

	public partial class LinearLayoutManager : RecyclerView.LayoutManager
	{
		public LinearLayoutManager(Context context) { Context = context; }
		public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Context = context; Orientation = orientation; ReverseLayout = reverseLayout; }
		public Context Context { get; }
		public int Orientation { get; set; } = OrientationHelper.Vertical;
		public bool ReverseLayout { get; set; }
	}
	public partial class GridLayoutManager : LinearLayoutManager { public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; } public int SpanCount { get; set; } }
	public abstract partial class SimpleItemAnimator : RecyclerView.ItemAnimator { public bool SupportsChangeAnimations { get; set; } = true; }
	public partial class DefaultItemAnimator : SimpleItemAnimator { }
}
