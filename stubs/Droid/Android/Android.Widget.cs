// Stand-in for the Android OS/device part (Mono.Android Android.Widget), not the original: widgets keep their state
// (text, checked, selection, adapter items) and raise their events; toasts are kept for the device stand-in program.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public enum Orientation { Horizontal = 0, Vertical = 1 }
	public enum ToastLength { Short = 0, Long = 1 }

	public partial class TextView : View
	{
		string _text = "";
		IInputFilter[] _filters = new IInputFilter[0];
		public TextView(Context context) : base(context) { }
		public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		/// <summary>
		/// Both style constructors drop defStyleAttr and defStyleRes, while Android applies those
		/// styles to the view.
		/// </summary>
		public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
		public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
		protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
		public event EventHandler<TextChangedEventArgs> TextChanged;
		public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
		public event EventHandler<EditorActionEventArgs> EditorAction;

		/// <summary>The text; setting it runs the input filters and raises BeforeTextChanged, TextChanged and AfterTextChanged.</summary>
		public string Text
		{
			get => _text;
			set
			{
				var text = value ?? "";
				// Each filter gets null as dest with dstart and dend of 0, where Android's setText
				// passes an empty Spanned, so a filter that reads dest sees null here.
				foreach (var f in _filters) text = f.Filter(new Java.Lang.String(text), 0, text.Length, null, 0, 0)?.ToString() ?? text;
				var old = _text;
				BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, text.Length));
				_text = text;
				TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, old.Length, text.Length));
				AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new Editable(text)));
			}
		}
		public Java.Lang.ICharSequence TextFormatted { get => new Java.Lang.String(_text); set => Text = value?.ToString(); }
		public int Length() => _text.Length;
		public void SetText(string text, BufferType type) => Text = text;
		public void SetText(Java.Lang.ICharSequence text, BufferType type) => Text = text?.ToString();
		public void SetText(Java.Lang.ICharSequence text) => Text = text?.ToString();
		public void SetText(int resid) => Text = Context.GetString(resid);
		public void Append(string text) => Text = _text + text;
		public string Hint { get; set; }
		public Java.Lang.ICharSequence HintFormatted { get => Hint == null ? null : new Java.Lang.String(Hint); set => Hint = value?.ToString(); }
		public virtual InputTypes InputType { get; set; }
		public float TextSize { get; set; } = 14;
		/// <summary>
		/// The unit is ignored and the size is stored as given, while Android converts it by unit
		/// and TextSize then reports pixels.
		/// </summary>
		public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
		public GravityFlags Gravity { get; set; }
		public Typeface Typeface { get; set; }
		public void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf; TypefaceStyle = style; }
		public TypefaceStyle TypefaceStyle { get; private set; }
		public int CurrentTextColor { get; private set; }
		public void SetTextColor(Color color) => CurrentTextColor = color.ToArgb();
		public void SetTextColor(ColorStateList colors) => CurrentTextColor = colors.DefaultColor;
		/// <summary>
		/// The colour is dropped, while Android sets the hint colour.
		/// </summary>
		public void SetHintTextColor(Color color) { }
		public bool SingleLine { get; private set; }
		public void SetSingleLine(bool singleLine) => SingleLine = singleLine;
		public void SetSingleLine() => SingleLine = true;
		public bool AllCaps { get; private set; }
		public void SetAllCaps(bool allCaps) => AllCaps = allCaps;
		/// <summary>
		/// Both line setters do nothing, while Android limits the view's height to that many lines.
		/// </summary>
		public void SetLines(int lines) { }
		public void SetMaxLines(int maxLines) { }
		public void SetFilters(IInputFilter[] filters) => _filters = filters ?? new IInputFilter[0];
		public IInputFilter[] GetFilters() => _filters;
		public PaintFlags PaintFlags { get; set; }
		public bool OnEditorAction(Android.Views.InputMethods.ImeAction actionCode)
		{
			if (EditorAction == null) return false;
			var args = new EditorActionEventArgs(true, actionCode, null);
			EditorAction(this, args);
			return args.Handled;
		}
		public override string ToString() => base.ToString() + " \"" + _text + "\"";

		/// <summary>Java enum TextView.BufferType.</summary>
		public sealed partial class BufferType : Java.Lang.Object
		{
			readonly string _name;
			BufferType(string name) { _name = name; }
			public static BufferType Normal { get; } = new BufferType("NORMAL");
			public static BufferType Spannable { get; } = new BufferType("SPANNABLE");
			public static BufferType Editable { get; } = new BufferType("EDITABLE");
			public override string ToString() => _name;
		}
		public partial class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
			public bool Handled { get; set; }
			public Android.Views.InputMethods.ImeAction ActionId { get; }
			public KeyEvent Event { get; }
		}
	}

	public partial class EditText : TextView
	{
		public EditText(Context context) : base(context) { Focusable = true; FocusableInTouchMode = true; Clickable = true; }
		public EditText(Context context, IAttributeSet attrs) : this(context) { }
		public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
		public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
		protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Focusable = true; FocusableInTouchMode = true; }
		/// <summary>
		/// Each read builds a new Editable from a copy of Text that holds no link back to this
		/// view, so edits to it never reach the view; Android returns the view's live buffer.
		/// </summary>
		public IEditable EditableText => new Editable(Text);
		public int SelectionStart { get; private set; }
		/// <summary>
		/// Any index is stored unchecked, while Android throws IndexOutOfBoundsException for an
		/// index outside the text.
		/// </summary>
		public void SetSelection(int index) => SelectionStart = index;
		/// <summary>
		/// Nothing is selected here, unlike Android, which selects the whole text.
		/// </summary>
		public void SelectAll() { }
	}

	public partial class AutoCompleteTextView : EditText { public AutoCompleteTextView(Context context) : base(context) { } public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context) { } }

	public partial class Button : TextView
	{
		public Button(Context context) : base(context) { Focusable = true; Clickable = true; }
		public Button(Context context, IAttributeSet attrs) : this(context) { }
		public Button(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
		protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	public partial class CompoundButton : Button
	{
		bool _checked;
		public CompoundButton(Context context) : base(context) { }
		public CompoundButton(Context context, IAttributeSet attrs) : base(context) { }
		protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;
		/// <summary>Checked state; a change raises CheckedChange.</summary>
		public virtual bool Checked
		{
			get => _checked;
			set { if (_checked == value) return; _checked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
		}
		public virtual void Toggle() => Checked = !Checked;
		/// <summary>
		/// A disabled button returns false without toggling, and an enabled one always returns
		/// true; Android's performClick toggles either way and returns whether a click listener
		/// handled the click.
		/// </summary>
		public override bool PerformClick() { if (!Enabled) return false; Toggle(); base.PerformClick(); return true; }
		public partial class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
	}

	public partial class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context) { }
		public CheckBox(Context context, IAttributeSet attrs) : base(context) { }
		protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	public partial class RadioButton : CompoundButton
	{
		public RadioButton(Context context) : base(context) { }
		public RadioButton(Context context, IAttributeSet attrs) : base(context) { }
		protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public override void Toggle() { if (!Checked) Checked = true; }
	}

	public partial class Switch : CompoundButton
	{
		public Switch(Context context) : base(context) { }
		public Switch(Context context, IAttributeSet attrs) : base(context) { }
		public string TextOn { get; set; }
		public string TextOff { get; set; }
	}
	public partial class ToggleButton : CompoundButton { public ToggleButton(Context context) : base(context) { } public ToggleButton(Context context, IAttributeSet attrs) : base(context) { } }

	public partial class CheckedTextView : TextView
	{
		public CheckedTextView(Context context) : base(context) { }
		public CheckedTextView(Context context, IAttributeSet attrs) : base(context) { }
		public bool Checked { get; set; }
		public void Toggle() => Checked = !Checked;
	}

	public partial class ImageView : View
	{
		public ImageView(Context context) : base(context) { }
		public ImageView(Context context, IAttributeSet attrs) : base(context) { }
		public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }
		protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public Drawable Drawable { get; private set; }
		public Bitmap Bitmap { get; private set; }
		public int ImageResourceId { get; private set; }
		public void SetImageBitmap(Bitmap bm) { Bitmap = bm; Drawable = bm == null ? null : new BitmapDrawable(bm); ImageResourceId = 0; }
		public virtual void SetImageResource(int resId) { ImageResourceId = resId; Drawable = new Drawable { ResourceId = resId }; Bitmap = null; }
		public virtual void SetImageDrawable(Drawable drawable) { Drawable = drawable; Bitmap = (drawable as BitmapDrawable)?.Bitmap; ImageResourceId = drawable?.ResourceId ?? 0; }
		/// <summary>
		/// Only the Uri is kept and Drawable and Bitmap stay as they were, while Android loads the
		/// image into the view.
		/// </summary>
		public void SetImageURI(Android.Net.Uri uri) { ImageUri = uri; }
		public Android.Net.Uri ImageUri { get; private set; }
		public void SetScaleType(ScaleType scaleType) => ScaleTypeValue = scaleType;
		public ScaleType ScaleTypeValue { get; private set; }
		public void SetAdjustViewBounds(bool adjustViewBounds) => AdjustViewBounds = adjustViewBounds;
		public bool AdjustViewBounds { get; private set; }

		/// <summary>Java enum ImageView.ScaleType.</summary>
		public sealed partial class ScaleType : Java.Lang.Object
		{
			readonly string _name;
			ScaleType(string name) { _name = name; }
			public static ScaleType Center { get; } = new ScaleType("CENTER");
			public static ScaleType CenterCrop { get; } = new ScaleType("CENTER_CROP");
			public static ScaleType CenterInside { get; } = new ScaleType("CENTER_INSIDE");
			public static ScaleType FitCenter { get; } = new ScaleType("FIT_CENTER");
			public static ScaleType FitXy { get; } = new ScaleType("FIT_XY");
			public static ScaleType FitStart { get; } = new ScaleType("FIT_START");
			public static ScaleType FitEnd { get; } = new ScaleType("FIT_END");
			public static ScaleType Matrix { get; } = new ScaleType("MATRIX");
			public override string ToString() => _name;
		}
	}

	public partial class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context) { Focusable = true; Clickable = true; }
		public ImageButton(Context context, IAttributeSet attrs) : this(context) { }
	}

	public partial class ProgressBar : View
	{
		int _progress;
		public ProgressBar(Context context) : base(context) { }
		public ProgressBar(Context context, IAttributeSet attrs) : base(context) { }
		public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }
		public bool Indeterminate { get; set; }
		public int Max { get; set; } = 100;
		/// <summary>
		/// The value is stored without clamping, while Android clamps progress into the range up to
		/// Max.
		/// </summary>
		public virtual int Progress { get => _progress; set { if (_progress == value) return; _progress = value; OnProgressChanged(value); } }
		internal virtual void OnProgressChanged(int progress) { }
	}
	public partial class AbsSeekBar : ProgressBar { public AbsSeekBar(Context context) : base(context) { } public AbsSeekBar(Context context, IAttributeSet attrs) : base(context) { } }
	public partial class SeekBar : AbsSeekBar
	{
		public SeekBar(Context context) : base(context) { }
		public SeekBar(Context context, IAttributeSet attrs) : base(context) { }
		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
		internal override void OnProgressChanged(int progress) => ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, false));
		public partial class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
			public SeekBar SeekBar { get; }
			public int Progress { get; }
			public bool FromUser { get; }
		}
	}
	public partial class RatingBar : AbsSeekBar { public RatingBar(Context context) : base(context) { } public float Rating { get; set; } }

	public partial class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
		protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		public new partial class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { Gravity = Gravities.Parse(attrs?.GetAttributeValue(null, "layout_gravity")); }
			public GravityFlags Gravity { get; set; }
		}
	}

	public partial class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }
		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
		protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public Orientation Orientation { get; set; } = Orientation.Horizontal;
		public GravityFlags Gravity { get; private set; }
		public void SetGravity(GravityFlags gravity) => Gravity = gravity;
		public float WeightSum { get; set; }
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
			=> Orientation == Orientation.Horizontal ? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent) : new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
		public new partial class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
			{
				float.TryParse(attrs?.GetAttributeValue(null, "layout_weight"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var w);
				Weight = w;
				Gravity = Gravities.Parse(attrs?.GetAttributeValue(null, "layout_gravity"));
			}
			public float Weight { get; set; }
			public GravityFlags Gravity { get; set; }
		}
	}

	public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15 }

	public partial class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context) { }
		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
		protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		/// <summary>
		/// Gravity is dropped here, while Android applies it to the children.
		/// </summary>
		public void SetGravity(GravityFlags gravity) { }
		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
		public new partial class LayoutParams : MarginLayoutParams
		{
			readonly Dictionary<LayoutRules, int> _rules = new Dictionary<LayoutRules, int>();
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
			public void AddRule(LayoutRules verb) => _rules[verb] = -1;
			public void AddRule(LayoutRules verb, int subject) => _rules[verb] = subject;
			public void RemoveRule(LayoutRules verb) => _rules.Remove(verb);
		}
	}

	public partial class TableLayout : LinearLayout { public TableLayout(Context context) : base(context) { Orientation = Orientation.Vertical; } public TableLayout(Context context, IAttributeSet attrs) : this(context) { } }
	public partial class TableRow : LinearLayout { public TableRow(Context context) : base(context) { } public TableRow(Context context, IAttributeSet attrs) : base(context) { } }
	public partial class RadioGroup : LinearLayout
	{
		bool _updating;
		public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; ChildViewAdded += OnChildAdded; }
		public RadioGroup(Context context, IAttributeSet attrs) : this(context) { }
		public int CheckedRadioButtonId { get; private set; } = NoId;
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;
		void OnChildAdded(object sender, ChildViewAddedEventArgs e)
		{
			if (!(e.Child is RadioButton rb)) return;
			if (rb.Id == NoId) rb.Id = GenerateViewId();
			rb.CheckedChange += (s, a) => { if (a.IsChecked && !_updating) SetChecked(rb.Id); };
			if (rb.Checked) SetChecked(rb.Id);
		}
		public void Check(int id)
		{
			if (id == NoId) { ClearCheck(); return; }
			if (FindViewById(id) is RadioButton rb) { _updating = true; rb.Checked = true; _updating = false; }
			SetChecked(id);
		}
		public void ClearCheck() => SetChecked(NoId);
		void SetChecked(int id)
		{
			_updating = true;
			for (int i = 0; i < ChildCount; i++) if (GetChildAt(i) is RadioButton rb && rb.Id != id) rb.Checked = false;
			_updating = false;
			if (CheckedRadioButtonId == id) return;
			CheckedRadioButtonId = id;
			CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
		}
		public partial class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; } public int CheckedId { get; } }
	}

	public partial class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context) { }
		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
		public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
		protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public int ScrollY { get; private set; }
		public bool FullScroll(FocusSearchDirection direction) { ScrollY = direction == FocusSearchDirection.Up ? 0 : Math.Max(0, Height - RowHeight); return true; }
		/// <summary>
		/// y is stored as given, while Android's ScrollView clamps the scroll to the content's
		/// range.
		/// </summary>
		public void ScrollTo(int x, int y) => ScrollY = y;
		public void SmoothScrollTo(int x, int y) => ScrollY = y;
	}
	public partial class HorizontalScrollView : FrameLayout { public HorizontalScrollView(Context context) : base(context) { } public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { } }

	public partial interface IAdapter : IJavaObject
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
		int GetItemViewType(int position);
		int ViewTypeCount { get; }
		bool HasStableIds { get; }
		bool IsEmpty { get; }
		void RegisterDataSetObserver(DataSetObserver observer);
		void UnregisterDataSetObserver(DataSetObserver observer);
	}
	public partial interface IListAdapter : IAdapter { bool AreAllItemsEnabled(); bool IsEnabled(int position); }
	public partial interface ISpinnerAdapter : IAdapter { View GetDropDownView(int position, View convertView, ViewGroup parent); }

	public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		readonly List<DataSetObserver> _observers = new List<DataSetObserver>();
		protected BaseAdapter() { }
		protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) { }
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
		public virtual int GetItemViewType(int position) => 0;
		public virtual int ViewTypeCount => 1;
		public virtual bool HasStableIds => false;
		public virtual bool IsEmpty => Count == 0;
		public virtual bool AreAllItemsEnabled() => true;
		public virtual bool IsEnabled(int position) => true;
		public virtual void RegisterDataSetObserver(DataSetObserver observer) { lock (_observers) _observers.Add(observer); }
		public virtual void UnregisterDataSetObserver(DataSetObserver observer) { lock (_observers) _observers.Remove(observer); }
		public virtual void NotifyDataSetChanged() { foreach (var o in Observers()) o.OnChanged(); }
		public virtual void NotifyDataSetInvalidated() { foreach (var o in Observers()) o.OnInvalidated(); }
		List<DataSetObserver> Observers() { lock (_observers) return _observers.ToList(); }
	}
	public abstract partial class BaseAdapter<T> : BaseAdapter { public abstract T this[int position] { get; } }

	/// <summary>Items shown with a layout whose (first) TextView gets item.ToString().</summary>
	public partial class ArrayAdapter<T> : BaseAdapter
	{
		readonly List<T> _items;
		readonly int _resource;
		int _dropDownResource;
		public ArrayAdapter(Context context, int resource) : this(context, resource, new List<T>()) { }
		/// <summary>
		/// The items are copied, so later changes to the caller's list are not seen and Add and
		/// Clear leave it alone; Android keeps the given list itself, and for an array a fixed-size
		/// list on which Add throws.
		/// </summary>
		public ArrayAdapter(Context context, int resource, IList<T> objects) { Context = context; _resource = _dropDownResource = resource; _items = objects.ToList(); }
		public ArrayAdapter(Context context, int resource, T[] objects) : this(context, resource, (IList<T>)objects) { }
		public Context Context { get; }
		public override int Count => _items.Count;
		public T GetItemValue(int position) => _items[position];
		public override Java.Lang.Object GetItem(int position) => _items[position] as Java.Lang.Object ?? new Java.Lang.Boxed(_items[position]);
		public override long GetItemId(int position) => position;
		public int GetPosition(T item) => _items.IndexOf(item);
		public void Add(T item) { _items.Add(item); NotifyDataSetChanged(); }
		public void AddAll(ICollection<T> items) { _items.AddRange(items); NotifyDataSetChanged(); }
		public void Clear() { _items.Clear(); NotifyDataSetChanged(); }
		public void SetDropDownViewResource(int resource) => _dropDownResource = resource;
		public override View GetView(int position, View convertView, ViewGroup parent) => Make(_resource, position, convertView, parent);
		public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Make(_dropDownResource, position, convertView, parent);
		View Make(int resource, int position, View convertView, ViewGroup parent)
		{
			var view = convertView ?? (Android.Runtime.ResourceIdManager.GetName(resource) != null ? LayoutInflater.From(Context).Inflate(resource, parent, false) : new TextView(Context));
			// When the inflated view is not a TextView, this searches it depth-first for the first
			// TextView, while Android's ArrayAdapter without a text view id throws
			// IllegalStateException in that case.
			var text = view as TextView ?? FirstText(view);
			if (text != null) text.Text = _items[position]?.ToString();
			return view;
		}
		static TextView FirstText(View v) => v is TextView t ? t : v is ViewGroup g ? Enumerable.Range(0, g.ChildCount).Select(i => FirstText(g.GetChildAt(i))).FirstOrDefault(x => x != null) : null;
	}

	/// <summary>A view showing adapter items; the items' views are its children (rebuilt when the adapter's data changes).</summary>
	public abstract partial class AdapterView : ViewGroup
	{
		public const int InvalidPosition = -1;
		protected AdapterView(Context context) : base(context) { }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;
		public event EventHandler<NothingSelectedEventArgs> NothingSelected;
		internal abstract IAdapter RawAdapter { get; }
		public int Count => RawAdapter?.Count ?? 0;
		public virtual int SelectedItemPosition { get; protected set; } = InvalidPosition;
		public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? RawAdapter.GetItem(SelectedItemPosition) : null;
		public long SelectedItemId => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? RawAdapter.GetItemId(SelectedItemPosition) : long.MinValue;
		public View SelectedView => SelectedItemPosition >= 0 ? GetChildAt(this is AbsSpinner ? 0 : SelectedItemPosition) : null;
		public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);
		public long GetItemIdAtPosition(int position) => RawAdapter?.GetItemId(position) ?? long.MinValue;
		public virtual void SetSelection(int position)
		{
			if (position >= Count) position = Count - 1;
			if (position == SelectedItemPosition) return;
			SelectedItemPosition = position;
			OnSelectionChanged();
			if (position < 0) NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
			else ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, SelectedView, position, RawAdapter.GetItemId(position)));
		}
		internal virtual void OnSelectionChanged() { }
		public bool PerformItemClick(View view, int position, long id)
		{
			if (ItemClick == null) return false;
			ItemClick(this, new ItemClickEventArgs(this, view, position, id));
			return true;
		}
		public bool PerformItemLongClick(View view, int position, long id)
		{
			if (ItemLongClick == null) return false;
			var args = new ItemLongClickEventArgs(true, this, view, position, id);
			ItemLongClick(this, args);
			return args.Handled;
		}
		public partial class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
		public partial class ItemSelectedEventArgs : ItemClickEventArgs { public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { } }
		public partial class ItemLongClickEventArgs : ItemClickEventArgs { public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { Handled = handled; } public bool Handled { get; set; } }
		public partial class NothingSelectedEventArgs : EventArgs { public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; } public AdapterView Parent { get; } }
	}

	public abstract partial class AdapterView<T> : AdapterView where T : class, IAdapter
	{
		T _adapter;
		readonly Observer _observer;
		protected AdapterView(Context context) : base(context) { _observer = new Observer(this); }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { _observer = new Observer(this); }
		protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _observer = new Observer(this); }
		internal override IAdapter RawAdapter => _adapter;
		public virtual T Adapter
		{
			get => _adapter;
			set
			{
				_adapter?.UnregisterDataSetObserver(_observer);
				_adapter = value;
				_adapter?.RegisterDataSetObserver(_observer);
				DataChanged();
			}
		}
		internal void DataChanged()
		{
			if (!UiThread.IsCurrent) { UiThread.Post(DataChanged); return; }
			Rebuild();
		}
		/// <summary>Rebuilds the item views from the adapter.</summary>
		internal virtual void Rebuild()
		{
			if (SelectedItemPosition >= Count) SelectedItemPosition = Count - 1;
			RemoveAllViews();
			// A view is made for every item, always with a null convertView, while Android's list
			// views only build visible rows and pass recycled views back in.
			for (int i = 0; i < Count; i++) AddView(_adapter.GetView(i, null, this));
		}
		sealed class Observer : DataSetObserver
		{
			readonly AdapterView<T> _owner;
			public Observer(AdapterView<T> owner) { _owner = owner; }
			public override void OnChanged() => _owner.DataChanged();
			public override void OnInvalidated() => _owner.DataChanged();
		}
	}

	public abstract partial class AbsListView : AdapterView<IListAdapter>
	{
		protected AbsListView(Context context) : base(context) { }
		protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		/// <summary>
		/// Nothing scrolls here, while Android scrolls the list to that position.
		/// </summary>
		public void SmoothScrollToPosition(int position) { }
	}

	public partial class ListView : AbsListView
	{
		public ListView(Context context) : base(context) { }
		public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
		protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public override IListAdapter Adapter { get => base.Adapter; set => base.Adapter = value; }
		public int DividerHeight { get; set; } = 1;
		public Drawable Divider { get; set; }
	}

	public partial class GridView : AbsListView
	{
		public GridView(Context context) : base(context) { }
		public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public int NumColumns { get; set; } = 1;
	}

	public abstract partial class AbsSpinner : AdapterView<ISpinnerAdapter>
	{
		protected AbsSpinner(Context context) : base(context) { }
		protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public override ISpinnerAdapter Adapter { get => base.Adapter; set { SelectedItemPosition = InvalidPosition; base.Adapter = value; } }
		/// <summary>Shows the selected item's view as the only child; like the device, a filled spinner with nothing selected selects item 0 (raising ItemSelected).</summary>
		internal override void Rebuild()
		{
			if (SelectedItemPosition < 0 && Count > 0) { UiThread.Post(() => { if (SelectedItemPosition < 0 && Count > 0) SetSelection(0); }); }
			else if (SelectedItemPosition >= Count) SetSelection(Count - 1);
			OnSelectionChanged();
		}
		internal override void OnSelectionChanged()
		{
			RemoveAllViews();
			if (SelectedItemPosition >= 0 && SelectedItemPosition < Count) AddView(Adapter.GetView(SelectedItemPosition, null, this));
		}
		/// <summary>The views of all items as the drop-down shows them.</summary>
		public IList<View> GetDropDownViews() => Enumerable.Range(0, Count).Select(i => Adapter.GetDropDownView(i, null, this)).ToList();
	}

	public partial class Spinner : AbsSpinner
	{
		public Spinner(Context context) : base(context) { Focusable = true; Clickable = true; }
		public Spinner(Context context, IAttributeSet attrs) : this(context) { }
		public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
		protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public string Prompt { get; set; }
	}

	public partial class Toast : Java.Lang.Object
	{
		static readonly List<Toast> _shown = new List<Toast>();
		/// <summary>Raised when a toast is shown.</summary>
		public static event Action<Toast> Shown;
		/// <summary>Returns the toasts shown since the last call and forgets them.</summary>
		public static IList<Toast> TakeShown() { lock (_shown) { var list = _shown.ToList(); _shown.Clear(); return list; } }
		public Toast(Context context) { Context = context; }
		public Context Context { get; }
		public string Text { get; private set; }
		public ToastLength Duration { get; set; }
		public View View { get; set; }
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
		public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);
		public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);
		public void SetText(string text) => Text = text;
		public void SetText(int resId) => Text = Context.GetString(resId);
		/// <summary>
		/// Gravity and offsets are dropped, while Android places the toast by them.
		/// </summary>
		public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
		/// <summary>
		/// Instead of drawing anything, the toast is recorded for TakeShown; past 50 the oldest is
		/// dropped, so with 51 shows and no take, the first is gone.
		/// </summary>
		public void Show() { lock (_shown) { _shown.Add(this); if (_shown.Count > 50) _shown.RemoveAt(0); } Shown?.Invoke(this); }
		/// <summary>
		/// Nothing happens here, while Android hides a toast that is showing.
		/// </summary>
		public void Cancel() { }
	}

	/// <summary>The date is an EditText (id "date", yyyy-MM-dd) that the user can type into; a text that is no date keeps the last one.</summary>
	public partial class DatePicker : FrameLayout
	{
		readonly EditText _text;
		DateTime _date = DateTime.Today;
		public DatePicker(Context context) : base(context) { AddView(_text = new EditText(context) { Id = ResourceIdManager.Resolve("@+id/date").Value }); UpdateDate(_date.Year, _date.Month - 1, _date.Day); }
		public DatePicker(Context context, IAttributeSet attrs) : this(context) { }
		public int Year => DateTime.Year;
		/// <summary>0-based month, as on Android.</summary>
		public int Month => DateTime.Month - 1;
		public int DayOfMonth => DateTime.Day;
		public DateTime DateTime => _date = DateTime.TryParseExact(_text.Text, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out var d) ? d : _date;
		public void UpdateDate(int year, int month, int dayOfMonth) { _date = new DateTime(year, month + 1, dayOfMonth); _text.Text = _date.ToString("yyyy-MM-dd"); }
	}

	/// <summary>The time is an EditText (id "time", HH:mm) that the user can type into; a text that is no time keeps the last one.</summary>
	public partial class TimePicker : FrameLayout
	{
		readonly EditText _text;
		TimeSpan _time;
		/// <summary>
		/// The text starts empty, so until Hour or Minute is set the time reads as 0:00; Android
		/// starts a TimePicker at the current time.
		/// </summary>
		public TimePicker(Context context) : base(context) { AddView(_text = new EditText(context) { Id = ResourceIdManager.Resolve("@+id/time").Value }); }
		public TimePicker(Context context, IAttributeSet attrs) : this(context) { }
		/// <summary>
		/// With the hh format the hour field takes at most two digits, and the TotalHours check
		/// keeps any parsed span of 24 hours or more from being taken.
		/// </summary>
		TimeSpan Time => _time = TimeSpan.TryParseExact(_text.Text, "hh\\:mm", null, out var t) && t.TotalHours < 24 ? t : _time;
		public int Hour { get => Time.Hours; set { _time = new TimeSpan(value, Minute, 0); _text.Text = _time.ToString("hh\\:mm"); } }
		public int Minute { get => Time.Minutes; set { _time = new TimeSpan(Hour, value, 0); _text.Text = _time.ToString("hh\\:mm"); } }
	}

	public partial class SurfaceViewBase : View { public SurfaceViewBase(Context context) : base(context) { } }

	/// <summary>Plays nothing on this machine: keeps the video address and whether it was started.</summary>
	public partial class VideoView : SurfaceViewBase, MediaController.IMediaPlayerControl
	{
		public VideoView(Context context) : base(context) { }
		public VideoView(Context context, IAttributeSet attrs) : base(context) { }
		public event EventHandler Prepared;
		public Android.Net.Uri VideoUri { get; private set; }
		public MediaController MediaController { get; private set; }
		public bool IsPlaying { get; private set; }
		public void SetVideoURI(Android.Net.Uri uri) { VideoUri = uri; Post(() => Prepared?.Invoke(this, EventArgs.Empty)); }
		public void SetVideoPath(string path) => SetVideoURI(Android.Net.Uri.Parse(path));
		public void SetMediaController(MediaController controller) => MediaController = controller;
		public void Start() => IsPlaying = true;
		public void Pause() => IsPlaying = false;
		public void StopPlayback() => IsPlaying = false;
		/// <summary>
		/// Position and duration are fixed at 0 and SeekTo is ignored, while Android reports and
		/// moves within the loaded video.
		/// </summary>
		public int CurrentPosition => 0;
		public int Duration => 0;
		public void SeekTo(int pos) { }
	}

	public partial class MediaController : FrameLayout
	{
		public MediaController(Context context) : base(context) { }
		public MediaController(Context context, bool useFastForward) : base(context) { }
		public View Anchor { get; private set; }
		public IMediaPlayerControl Player { get; private set; }
		public bool IsShowing { get; private set; }
		public void SetAnchorView(View view) => Anchor = view;
		public void SetMediaPlayer(IMediaPlayerControl player) => Player = player;
		public void Show() => IsShowing = true;
		/// <summary>
		/// The timeout is ignored, so the controller stays showing until Hide, while Android hides
		/// it after the timeout.
		/// </summary>
		public void Show(int timeout) => IsShowing = true;
		public void Hide() => IsShowing = false;
		public partial interface IMediaPlayerControl : IJavaObject { void Start(); void Pause(); bool IsPlaying { get; } int CurrentPosition { get; } int Duration { get; } void SeekTo(int pos); }
	}

	static class Gravities
	{
		internal static GravityFlags Parse(string value)
		{
			GravityFlags g = 0;
			// Only the nine names below are read; any other part, such as fill or clip_vertical,
			// adds nothing, while Android also knows those, and a null or empty value gives no
			// gravity.
			foreach (var part in (value ?? "").Split('|'))
				switch (part.Trim())
				{
					case "center": g |= GravityFlags.Center; break;
					case "center_horizontal": g |= GravityFlags.CenterHorizontal; break;
					case "center_vertical": g |= GravityFlags.CenterVertical; break;
					case "left": g |= GravityFlags.Left; break;
					case "right": g |= GravityFlags.Right; break;
					case "top": g |= GravityFlags.Top; break;
					case "bottom": g |= GravityFlags.Bottom; break;
					case "start": g |= GravityFlags.Start; break;
					case "end": g |= GravityFlags.End; break;
				}
			return g;
		}
	}
}

namespace Android.Database
{
	public abstract partial class DataSetObserver : Java.Lang.Object
	{
		public virtual void OnChanged() { }
		public virtual void OnInvalidated() { }
	}
}
