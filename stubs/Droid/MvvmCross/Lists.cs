// Stand-in replacement for MvvmCross's Android part: bindable lists (MvxListView, MvxSpinner, MvxAdapter, MvxRecyclerView,
// MvxRecyclerAdapter, MvxRecyclerViewHolder) whose items are inflated from item templates and bound to the items.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.ExtensionMethods;

namespace MvvmCross.Binding.Droid.Views
{
	/// <summary>
	/// Binds Android list views, spinners and recycler views to an enumerable items source. The
	/// adapters count and index that source, refresh when it raises CollectionChanged, and inflate
	/// each row from a layout id read from the view's MvxItemTemplate attribute. Each inflated view
	/// keeps its own binding context, whose DataContext is swapped when the view is reused. Setting
	/// a new adapter on a list copies the old adapter's items and template, and for the recycler
	/// view its commands too. Taps run an ICommand with the tapped item only when CanExecute allows
	/// it.
	/// </summary>
	public interface IMvxAdapter : IListAdapter, ISpinnerAdapter
	{
		IEnumerable ItemsSource { get; set; }
		int ItemTemplateId { get; set; }
		int DropDownItemTemplateId { get; set; }
		object GetRawItem(int position);
		int GetPosition(object item);
	}

	internal static class MvxListHelpers
	{
		/// <summary>"@layout/name" of a local:MvxItemTemplate-like attribute → the layout id, 0 if absent.</summary>
		public static int Template(IAttributeSet attrs, string name) => Android.Runtime.ResourceIdManager.Resolve(attrs?.GetAttributeValue(null, name)) ?? 0;

		public static IMvxAndroidBindingContext ContextFor(Context context)
			=> new MvxAndroidBindingContext(context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(context)));

		/// <summary>Listens to an INotifyCollectionChanged source; the returned action stops listening.</summary>
		public static Action Watch(IEnumerable source, Action changed)
		{
			if (!(source is INotifyCollectionChanged ncc)) return () => { };
			NotifyCollectionChangedEventHandler h = (s, e) => changed();
			ncc.CollectionChanged += h;
			return () => ncc.CollectionChanged -= h;
		}

		public static void Execute(ICommand command, object item)
		{
			if (command != null && command.CanExecute(item)) command.Execute(item);
		}
	}

	/// <summary>Item views inflated from ItemTemplateId and bound to the item (without a template: a TextView with item.ToString()).</summary>
	public class MvxAdapter : BaseAdapter, IMvxAdapter
	{
		static readonly ConditionalWeakTable<View, Tuple<MvxAndroidBindingContext, int>> _itemContexts = new ConditionalWeakTable<View, Tuple<MvxAndroidBindingContext, int>>();
		IEnumerable _itemsSource;
		Action _unwatch = () => { };

		public MvxAdapter(Context context) : this(context, MvxListHelpers.ContextFor(context)) { }

		public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
		{
			Context = context;
			BindingContext = bindingContext;
		}

		protected Context Context { get; }
		protected IMvxAndroidBindingContext BindingContext { get; }
		public int ItemTemplateId { get; set; }
		public int DropDownItemTemplateId { get; set; }

		public IEnumerable ItemsSource
		{
			get => _itemsSource;
			set
			{
				_unwatch();
				_itemsSource = value;
				_unwatch = MvxListHelpers.Watch(value, NotifyDataSetChanged);
				NotifyDataSetChanged();
			}
		}

		public override int Count => _itemsSource.Count();
		public object GetRawItem(int position) => _itemsSource.ElementAt(position);
		public int GetPosition(object item) => _itemsSource.GetPosition(item);
		public override Java.Lang.Object GetItem(int position) { var item = GetRawItem(position); return item as Java.Lang.Object ?? new Java.Lang.Boxed(item); }
		public override long GetItemId(int position) => position;

		public override View GetView(int position, View convertView, ViewGroup parent) => GetBindableView(convertView, GetRawItem(position), ItemTemplateId);

		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
			=> GetBindableView(convertView, GetRawItem(position), DropDownItemTemplateId != 0 ? DropDownItemTemplateId : ItemTemplateId);

		protected virtual View GetBindableView(View convertView, object dataContext, int templateId)
		{
			// With no template, the stub returns a bare TextView showing ToString(). MvvmCross
			// instead inflates Android's SimpleListItem1 layout.
			if (templateId == 0)
			{
				var text = convertView as TextView ?? new TextView(Context);
				text.Text = dataContext?.ToString();
				return text;
			}
			if (convertView != null && _itemContexts.TryGetValue(convertView, out var existing) && existing.Item2 == templateId)
			{
				existing.Item1.DataContext = dataContext;
				return convertView;
			}
			var context = new MvxAndroidBindingContext(Context, BindingContext.LayoutInflaterHolder, dataContext);
			var view = context.BindingInflate(templateId, null, false);
			_itemContexts.Add(view, Tuple.Create(context, templateId));
			return view;
		}
	}

	public class MvxAdapter<TItem> : MvxAdapter
	{
		public MvxAdapter(Context context) : base(context) { }
		public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext) { }
	}

	/// <summary>A list whose rows come from ItemsSource and local:MvxItemTemplate; ItemClick runs a command with the tapped item.</summary>
	public class MvxListView : ListView
	{
		public MvxListView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context)) { }

		public MvxListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs)
		{
			if (adapter != null)
			{
				adapter.ItemTemplateId = MvxListHelpers.Template(attrs, "MvxItemTemplate");
				Adapter = adapter;
			}
			base.ItemClick += (s, e) => MvxListHelpers.Execute(ItemClick, Adapter.GetRawItem(e.Position));
			base.ItemLongClick += (s, e) => MvxListHelpers.Execute(ItemLongClick, Adapter.GetRawItem(e.Position));
		}

		public new IMvxAdapter Adapter
		{
			get => base.Adapter as IMvxAdapter;
			set
			{
				var old = Adapter;
				if (old != null && value != null && value != old)
				{
					value.ItemsSource = old.ItemsSource;
					if (value.ItemTemplateId == 0) value.ItemTemplateId = old.ItemTemplateId;
				}
				base.Adapter = value;
			}
		}

		public IEnumerable ItemsSource { get => Adapter.ItemsSource; set => Adapter.ItemsSource = value; }
		public int ItemTemplateId { get => Adapter.ItemTemplateId; set => Adapter.ItemTemplateId = value; }
		public new ICommand ItemClick { get; set; }
		public new ICommand ItemLongClick { get; set; }
	}

	/// <summary>A spinner over ItemsSource (item and drop-down templates); SelectedItem follows the user's choice (SelectedItemChanged).</summary>
	public class MvxSpinner : Spinner
	{
		object _selectedItem;

		public MvxSpinner(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context)) { }

		public MvxSpinner(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs)
		{
			adapter.ItemTemplateId = MvxListHelpers.Template(attrs, "MvxItemTemplate");
			adapter.DropDownItemTemplateId = MvxListHelpers.Template(attrs, "MvxDropDownItemTemplate");
			Adapter = adapter;
			ItemSelected += (s, e) =>
			{
				var item = Adapter.GetRawItem(e.Position);
				if (Equals(item, _selectedItem)) return;
				_selectedItem = item;
				SelectedItemChanged?.Invoke(this, EventArgs.Empty);
				MvxListHelpers.Execute(HandleItemSelected, item);
			};
		}

		public new IMvxAdapter Adapter { get => base.Adapter as IMvxAdapter; set => base.Adapter = value; }
		public IEnumerable ItemsSource { get => Adapter.ItemsSource; set => Adapter.ItemsSource = value; }
		public int ItemTemplateId { get => Adapter.ItemTemplateId; set => Adapter.ItemTemplateId = value; }
		public int DropDownItemTemplateId { get => Adapter.DropDownItemTemplateId; set => Adapter.DropDownItemTemplateId = value; }
		public ICommand HandleItemSelected { get; set; }
		public event EventHandler SelectedItemChanged;

		public new object SelectedItem
		{
			get => _selectedItem;
			set
			{
				_selectedItem = value;
				var position = Adapter.ItemsSource == null ? -1 : Adapter.GetPosition(value);
				if (position >= 0 && position != SelectedItemPosition) SetSelection(position);
			}
		}
	}
}

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
	using MvvmCross.Binding.Droid.Views;
	using RV = Android.Support.V7.Widget.RecyclerView;

	public interface IMvxRecyclerAdapter
	{
		IEnumerable ItemsSource { get; set; }
		int ItemTemplateId { get; set; }
		ICommand ItemClick { get; set; }
		ICommand ItemLongClick { get; set; }
		int ItemCount { get; }
		object GetItem(int position);
	}

	/// <summary>Creates a holder per item from ItemTemplateId (the template for every view type) and binds it to the item.</summary>
	public class MvxRecyclerAdapter : RV.Adapter, IMvxRecyclerAdapter
	{
		IEnumerable _itemsSource;
		Action _unwatch = () => { };

		public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext) { BindingContext = bindingContext; }

		protected IMvxAndroidBindingContext BindingContext { get; }
		public int ItemTemplateId { get; set; }
		public ICommand ItemClick { get; set; }
		public ICommand ItemLongClick { get; set; }

		public IEnumerable ItemsSource
		{
			get => _itemsSource;
			set
			{
				_unwatch();
				_itemsSource = value;
				_unwatch = MvxListHelpers.Watch(value, NotifyDataSetChanged);
				NotifyDataSetChanged();
			}
		}

		public override int ItemCount => _itemsSource.Count();
		public virtual object GetItem(int position) => _itemsSource.ElementAt(position);

		public override RV.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
			return new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext) { Click = ItemClick, LongClick = ItemLongClick };
		}

		protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
			=> bindingContext.BindingInflate(ItemTemplateId, parent, false);

		public override void OnBindViewHolder(RV.ViewHolder holder, int position) => ((MvxRecyclerViewHolder)holder).DataContext = GetItem(position);

		public override void OnViewRecycled(RV.ViewHolder holder)
		{
			if (holder is MvxRecyclerViewHolder h) h.DataContext = null;
		}
	}

	/// <summary>An item's holder: its views are bound to DataContext; a tap runs Click (long tap LongClick) with the item.</summary>
	public class MvxRecyclerViewHolder : RV.ViewHolder, IMvxBindingContextOwner
	{
		ICommand _click, _longClick;

		public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView)
		{
			BindingContext = context;
		}

		public IMvxBindingContext BindingContext { get; set; }
		public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }

		public ICommand Click
		{
			get => _click;
			set { if (_click == null && value != null) ItemView.Click += (s, e) => MvxListHelpers.Execute(_click, DataContext); _click = value; }
		}

		public ICommand LongClick
		{
			get => _longClick;
			set { if (_longClick == null && value != null) ItemView.LongClick += (s, e) => MvxListHelpers.Execute(_longClick, DataContext); _longClick = value; }
		}
	}

	/// <summary>A recycler view over ItemsSource with local:MvxItemTemplate; a new Adapter takes over the old one's items, template and commands.</summary>
	public class MvxRecyclerView : RV
	{
		public MvxRecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0, new MvxRecyclerAdapter(MvxListHelpers.ContextFor(context))) { }

		public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter) : base(context, attrs, defStyle)
		{
			if (adapter == null) return;
			adapter.ItemTemplateId = MvxListHelpers.Template(attrs, "MvxItemTemplate");
			Adapter = adapter;
		}

		public new IMvxRecyclerAdapter Adapter
		{
			get => GetAdapter() as IMvxRecyclerAdapter;
			set
			{
				var old = Adapter;
				if (old != null && value != null && old != value)
				{
					value.ItemsSource = old.ItemsSource;
					value.ItemTemplateId = old.ItemTemplateId;
					value.ItemClick = old.ItemClick;
					value.ItemLongClick = old.ItemLongClick;
				}
				SetAdapter((RV.Adapter)value);
			}
		}

		public IEnumerable ItemsSource { get => Adapter.ItemsSource; set => Adapter.ItemsSource = value; }
		public int ItemTemplateId { get => Adapter.ItemTemplateId; set => Adapter.ItemTemplateId = value; }
		public ICommand ItemClick { get => Adapter.ItemClick; set => Adapter.ItemClick = value; }
		public ICommand ItemLongClick { get => Adapter.ItemLongClick; set => Adapter.ItemLongClick = value; }
	}
}
