// Stand-in replacement for MvvmCross's Android part: the binding engine (MvxBind descriptions, source path observation,
// target properties of Android views, value converters, fluent binding sets). Written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform.Converters;

namespace MvvmCross.Binding
{
	public enum MvxBindingMode { Default, TwoWay, OneWay, OneTime, OneWayToSource }

	public class MvxBindingDescription
	{
		public string TargetName;
		public string SourcePath;
		public IMvxValueConverter Converter;
		public object ConverterParameter;
		public MvxBindingMode Mode;

		// "Text Username; Visibility IsBusy, Converter=Visibility, ConverterParameter=x; Click LoginCommand"
		public static List<MvxBindingDescription> Parse(string text)
		{
			var list = new List<MvxBindingDescription>();
			foreach (var part in Split(text ?? "", ';'))
			{
				var p = part.Trim();
				if (p.Length == 0) continue;
				int sp = p.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
				var d = new MvxBindingDescription { TargetName = sp < 0 ? p : p.Substring(0, sp), SourcePath = "" };
				var rest = Split(sp < 0 ? "" : p.Substring(sp + 1), ',');
				for (int i = 0; i < rest.Count; i++)
				{
					var item = rest[i].Trim();
					int eq = item.IndexOf('=');
					if (i == 0 && eq < 0) { d.SourcePath = item; continue; }
					// Only Converter, ConverterParameter and Mode are read in this stub, and any
					// other key, such as FallbackValue or CommandParameter, is dropped.
					// MvvmCross's Swiss syntax honours those keys, and a Tibet-style entry such as
					// Visibility(IsBusy) would here be taken as a plain source path.
					if (eq < 0) continue;
					var key = item.Substring(0, eq).Trim();
					var val = Unquote(item.Substring(eq + 1).Trim());
					if (key == "Converter")
					{
						d.Converter = MvxValueConverterRegistry.Find(val);
						if (d.Converter == null) Android.Util.Log.Warn("MvxBind", "Could not find named converter " + val);
					}
					else if (key == "ConverterParameter") d.ConverterParameter = val;
					else if (key == "Mode") d.Mode = (MvxBindingMode)Enum.Parse(typeof(MvxBindingMode), val, true);
				}
				list.Add(d);
			}
			return list;
		}

		static string Unquote(string s) => s.Length >= 2 && (s[0] == '\'' || s[0] == '"') && s[s.Length - 1] == s[0] ? s.Substring(1, s.Length - 2) : s;

		static List<string> Split(string s, char sep)
		{
			var res = new List<string>();
			int start = 0; char quote = '\0';
			for (int i = 0; i < s.Length; i++)
			{
				if (quote != '\0') { if (s[i] == quote) quote = '\0'; }
				else if (s[i] == '\'' || s[i] == '"') quote = s[i];
				else if (s[i] == sep) { res.Add(s.Substring(start, i - start)); start = i + 1; }
			}
			res.Add(s.Substring(start));
			return res;
		}
	}

	/// <summary>Converters by name: the app's IMvxValueConverter classes (name without "ValueConverter"/"Converter") and the built-in ones.</summary>
	public static class MvxValueConverterRegistry
	{
		static readonly Dictionary<string, IMvxValueConverter> _converters = new Dictionary<string, IMvxValueConverter>
		{
			["Visibility"] = new MvxVisibilityValueConverter(),
			["InvertedVisibility"] = new MvxInvertedVisibilityValueConverter(),
			["Language"] = new MvxLanguageConverter(),
		};

		public static void Register(string name, IMvxValueConverter converter) { lock (_converters) _converters[name] = converter; }
		public static IMvxValueConverter Find(string name) { lock (_converters) return _converters.TryGetValue(name, out var c) ? c : null; }

		public static void RegisterFrom(IEnumerable<Assembly> assemblies)
		{
			foreach (var t in assemblies.SelectMany(a => a.GetTypes()))
			{
				if (t.IsAbstract || t.IsGenericTypeDefinition || !typeof(IMvxValueConverter).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null) continue;
				var name = t.Name;
				foreach (var suffix in new[] { "ValueConverter", "Converter" })
					if (name.EndsWith(suffix) && name.Length > suffix.Length) { name = name.Substring(0, name.Length - suffix.Length); break; }
				Register(name, (IMvxValueConverter)Activator.CreateInstance(t));
			}
		}

		internal static bool IsTruthy(object value)
		{
			switch (value)
			{
				case null: return false;
				case bool b: return b;
				case int i: return i != 0;
				case long l: return l != 0;
				case double d: return d != 0;
				case string s: return s.Length > 0;
				default: return true;
			}
		}
	}

	public class MvxVisibilityValueConverter : IMvxValueConverter
	{
		protected virtual bool Invert => false;
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			=> MvxValueConverterRegistry.IsTruthy(value) != Invert ? ViewStates.Visible : ViewStates.Gone;
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			=> (value is ViewStates v && v == ViewStates.Visible) != Invert;
	}

	public class MvxInvertedVisibilityValueConverter : MvxVisibilityValueConverter { protected override bool Invert => true; }

	/// <summary>Behind MvxLang="Text key": the source is the view model's TextSource, the parameter the text key.</summary>
	public class MvxLanguageConverter : IMvxValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			=> value is MvvmCross.Localization.IMvxLanguageBinder binder ? binder.GetText(parameter as string) : parameter;
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
	}

	/// <summary>Follows a dotted property path from a source object, listening to PropertyChanged at every step.</summary>
	internal class MvxSourcePathObserver : IDisposable
	{
		readonly string[] _parts;
		readonly Action _changed;
		readonly List<(INotifyPropertyChanged obj, PropertyChangedEventHandler handler)> _hooks = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
		object _root;

		public MvxSourcePathObserver(string path, Action changed)
		{
			// Paths are split only at dots, so an indexer step such as Items[0] is looked up as a
			// property with that literal name and is not found, whereas MvvmCross source paths
			// accept indexers.
			_parts = string.IsNullOrWhiteSpace(path) || path.Trim() == "." ? new string[0] : path.Trim().Split('.');
			_changed = changed;
		}

		public object Root { get => _root; set { _root = value; Attach(); } }

		void Attach()
		{
			Detach();
			object cur = _root;
			for (int i = 0; i < _parts.Length && cur != null; i++)
			{
				if (cur is INotifyPropertyChanged npc)
				{
					var name = _parts[i];
					PropertyChangedEventHandler h = (s, e) =>
					{
						if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name) MvxUiThread.Run(() => { Attach(); _changed(); });
					};
					npc.PropertyChanged += h;
					_hooks.Add((npc, h));
				}
				var prop = GetProperty(cur, _parts[i]);
				if (prop == null) Android.Util.Log.Warn("MvxBind", "Unable to bind: source property " + _parts[i] + " not found on " + cur.GetType().Name);
				cur = prop?.GetValue(cur);
			}
		}

		void Detach()
		{
			foreach (var (obj, handler) in _hooks) obj.PropertyChanged -= handler;
			_hooks.Clear();
		}

		static PropertyInfo GetProperty(object obj, string name)
			=> obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.Name == name && p.GetIndexParameters().Length == 0)
				.OrderBy(p => p.DeclaringType == obj.GetType() ? 0 : 1).FirstOrDefault();

		object Parent(out PropertyInfo prop)
		{
			prop = null;
			object cur = _root;
			for (int i = 0; i < _parts.Length - 1 && cur != null; i++)
				cur = GetProperty(cur, _parts[i])?.GetValue(cur);
			if (cur != null && _parts.Length > 0) prop = GetProperty(cur, _parts[_parts.Length - 1]);
			return cur;
		}

		public object Value
		{
			get
			{
				if (_parts.Length == 0) return _root;
				var parent = Parent(out var prop);
				return prop == null ? null : prop.GetValue(parent);
			}
		}

		public Type ValueType { get { if (_parts.Length == 0) return typeof(object); Parent(out var prop); return prop?.PropertyType ?? typeof(object); } }

		public void SetValue(object value)
		{
			var parent = Parent(out var prop);
			if (prop == null || !prop.CanWrite) return;
			prop.SetValue(parent, MvxBinding.ChangeType(value, prop.PropertyType));
		}

		public void Dispose() => Detach();
	}

	/// <summary>One binding between a target (view) property and a source path of the binding context's data context.</summary>
	public class MvxBinding : IDisposable
	{
		readonly object _target;
		readonly MvxBindingDescription _desc;
		readonly MvxSourcePathObserver _source;
		readonly MvxTargetBinding _targetBinding;
		bool _updatingTarget, _updatingSource;

		public MvxBinding(object target, MvxBindingDescription description)
		{
			_target = target;
			_desc = description;
			// The observer calls UpdateTarget on every change of the source path whatever the
			// mode. As a result, OneTime bindings keep updating like OneWay ones, and
			// OneWayToSource bindings still write the target when the source changes. In
			// MvvmCross, OneTime sets the target once and OneWayToSource never writes it.
			_source = new MvxSourcePathObserver(description.SourcePath, UpdateTarget);
			_targetBinding = MvxTargetBinding.Create(target, description.TargetName);
			if (_desc.Mode == MvxBindingMode.TwoWay || _desc.Mode == MvxBindingMode.OneWayToSource
				|| (_desc.Mode == MvxBindingMode.Default && _targetBinding.DefaultTwoWay))
				_targetBinding.ValueChanged = UpdateSource;
		}

		public void SetSource(object dataContext)
		{
			_source.Root = dataContext;
			if (_desc.Mode != MvxBindingMode.OneWayToSource) MvxUiThread.Run(UpdateTarget);
		}

		void UpdateTarget()
		{
			if (_updatingSource) return;
			var value = _source.Value;
			if (_desc.Converter != null) value = _desc.Converter.Convert(value, _targetBinding.TargetType, _desc.ConverterParameter, CultureInfo.CurrentUICulture);
			_updatingTarget = true;
			try { _targetBinding.SetValue(value); }
			catch (Exception e) { Android.Util.Log.Warn("MvxBind", "Problem seen during binding execution for " + _desc.TargetName + " - " + e.Message); }
			finally { _updatingTarget = false; }
		}

		void UpdateSource(object value)
		{
			if (_updatingTarget) return;
			if (_desc.Converter != null) value = _desc.Converter.ConvertBack(value, _source.ValueType, _desc.ConverterParameter, CultureInfo.CurrentUICulture);
			_updatingSource = true;
			try { _source.SetValue(value); }
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { Android.Util.Log.Warn("MvxBind", "Problem setting source " + _desc.SourcePath + " - " + e.Message); }
			finally { _updatingSource = false; }
		}

		public void Dispose() { _source.Dispose(); _targetBinding.Dispose(); }

		internal static object ChangeType(object value, Type type)
		{
			if (value == null) return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			if (type == typeof(string)) return value.ToString();
			var t = Nullable.GetUnderlyingType(type) ?? type;
			if (t.IsEnum) return value is string es ? Enum.Parse(t, es) : Enum.ToObject(t, value);
			if (value is string s && s.Length == 0 && Nullable.GetUnderlyingType(type) != null) return null;
			return System.Convert.ChangeType(value, t, CultureInfo.CurrentCulture);
		}
	}

	/// <summary>How a target property of a view is written and, for two-way ones, watched.</summary>
	internal class MvxTargetBinding : IDisposable
	{
		public Action<object> SetValue = v => { };
		public Action<object> ValueChanged;
		public Type TargetType = typeof(object);
		public bool DefaultTwoWay;
		Action _unsubscribe = () => { };

		void Raise(object v) => ValueChanged?.Invoke(v);
		public void Dispose() => _unsubscribe();

		public static MvxTargetBinding Create(object target, string name)
		{
			var b = new MvxTargetBinding();
			switch (name)
			{
				case "Text" when target is TextView tv:
					b.TargetType = typeof(string);
					b.SetValue = v => { var s = v?.ToString() ?? ""; if (tv.Text != s) tv.Text = s; };
					if (target is EditText)
					{
						b.DefaultTwoWay = true;
						EventHandler<Android.Text.TextChangedEventArgs> h = (s, e) => b.Raise(tv.Text);
						tv.TextChanged += h;
						b._unsubscribe = () => tv.TextChanged -= h;
					}
					return b;
				case "Checked" when target is CompoundButton cb:
					b.TargetType = typeof(bool);
					b.DefaultTwoWay = true;
					b.SetValue = v => { var c = MvxValueConverterRegistry.IsTruthy(v); if (cb.Checked != c) cb.Checked = c; };
					EventHandler<CompoundButton.CheckedChangeEventArgs> ch = (s, e) => b.Raise(cb.Checked);
					cb.CheckedChange += ch;
					b._unsubscribe = () => cb.CheckedChange -= ch;
					return b;
				case "SelectedItem" when target is MvvmCross.Binding.Droid.Views.MvxSpinner sp:
					b.DefaultTwoWay = true;
					b.SetValue = v => sp.SelectedItem = v;
					EventHandler sh = (s, e) => b.Raise(sp.SelectedItem);
					sp.SelectedItemChanged += sh;
					b._unsubscribe = () => sp.SelectedItemChanged -= sh;
					return b;
				case "Click" when target is View:
				case "LongClick" when target is View:
					var view = (View)target;
					ICommand cmd = null;
					EventHandler canChanged = (s, e) => view.Enabled = cmd.CanExecute(null);
					b.TargetType = typeof(ICommand);
					b.SetValue = v =>
					{
						if (cmd != null) cmd.CanExecuteChanged -= canChanged;
						cmd = v as ICommand;
						if (cmd != null) { cmd.CanExecuteChanged += canChanged; view.Enabled = cmd.CanExecute(null); }
					};
					EventHandler clicked = (s, e) => { if (cmd != null && cmd.CanExecute(null)) cmd.Execute(null); };
					EventHandler<View.LongClickEventArgs> longClicked = (s, e) => { if (cmd != null && cmd.CanExecute(null)) cmd.Execute(null); };
					if (name == "Click") view.Click += clicked; else view.LongClick += longClicked;
					b._unsubscribe = () => { if (name == "Click") view.Click -= clicked; else view.LongClick -= longClicked; if (cmd != null) cmd.CanExecuteChanged -= canChanged; };
					return b;
				case "Visibility" when target is View:
				case "Visible" when target is View:
				case "Hidden" when target is View:
					var vis = (View)target;
					b.TargetType = typeof(ViewStates);
					b.SetValue = v => vis.Visibility = v is ViewStates st ? st : (MvxValueConverterRegistry.IsTruthy(v) != (name == "Hidden") ? ViewStates.Visible : ViewStates.Gone);
					return b;
				case "Enabled" when target is View ev:
					b.TargetType = typeof(bool);
					b.SetValue = v => ev.Enabled = MvxValueConverterRegistry.IsTruthy(v);
					return b;
			}
			var prop = target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.Name == name && p.CanWrite)
				.OrderBy(p => p.DeclaringType == target.GetType() ? 0 : 1).FirstOrDefault();
			if (prop == null) throw new InvalidOperationException($"Binding target property {name} not found on {target.GetType().Name}");
			b.TargetType = prop.PropertyType;
			b.SetValue = v => prop.SetValue(target, MvxBinding.ChangeType(v, prop.PropertyType));
			return b;
		}

		/// <summary>The property used when a fluent binding names no target property.</summary>
		public static string DefaultProperty(object target)
		{
			switch (target)
			{
				case MvvmCross.Binding.Droid.Views.MvxSpinner _: return "ItemsSource";
				case MvvmCross.Binding.Droid.Views.MvxListView _: return "ItemsSource";
				case MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView _: return "ItemsSource";
				case CompoundButton _: return "Checked";
				case Button _: return "Click";
				case TextView _: return "Text";
				case View _: return "Click";
				default: return "Text";
			}
		}
	}

	/// <summary>Runs binding updates on the Android UI thread.</summary>
	internal static class MvxUiThread
	{
		public static void Run(Action action)
		{
			if (Android.OS.UiThread.IsCurrent) action();
			else Android.OS.UiThread.Post(action);
		}
	}
}

namespace MvvmCross.Binding.ExtensionMethods
{
	public static class MvxEnumerableExtensions
	{
		public static int Count(this IEnumerable items)
		{
			if (items == null) return 0;
			if (items is ICollection c) return c.Count;
			int n = 0;
			foreach (var _ in items) n++;
			return n;
		}

		public static object ElementAt(this IEnumerable items, int position)
		{
			if (items is IList l) return l[position];
			int i = 0;
			foreach (var item in items) if (i++ == position) return item;
			throw new ArgumentOutOfRangeException(nameof(position));
		}

		public static int GetPosition(this IEnumerable items, object item)
		{
			if (items == null) return -1;
			int i = 0;
			foreach (var x in items) { if (Equals(x, item)) return i; i++; }
			return -1;
		}
	}
}

namespace MvvmCross.Binding.BindingContext
{
	public interface IMvxBindingContext
	{
		object DataContext { get; set; }
		void AddBinding(object target, MvxBindingDescription description);
		void ClearAllBindings();
	}

	public interface IMvxBindingContextOwner
	{
		IMvxBindingContext BindingContext { get; set; }
	}

	public class MvxBindingContext : IMvxBindingContext
	{
		readonly List<MvxBinding> _bindings = new List<MvxBinding>();
		object _dataContext;

		public MvxBindingContext(object dataContext = null) { _dataContext = dataContext; }

		public object DataContext
		{
			get => _dataContext;
			set
			{
				_dataContext = value;
				foreach (var b in _bindings.ToList()) b.SetSource(value);
			}
		}

		public void AddBinding(object target, MvxBindingDescription description)
		{
			if (target == null) return;
			MvxBinding binding;
			try { binding = new MvxBinding(target, description); }
			catch (InvalidOperationException e) { Android.Util.Log.Warn("MvxBind", "Failed to create target binding for " + description.TargetName + ": " + e.Message); return; }
			_bindings.Add(binding);
			binding.SetSource(_dataContext);
		}

		public void ClearAllBindings()
		{
			foreach (var b in _bindings) b.Dispose();
			_bindings.Clear();
		}
	}

	public static class MvxBindingContextOwnerExtensions
	{
		public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner)
			where TOwner : class, IMvxBindingContextOwner
			=> new MvxFluentBindingDescriptionSet<TOwner, TSource>(owner);

		public static void ClearAllBindings(this IMvxBindingContextOwner owner) => owner.BindingContext?.ClearAllBindings();
	}

	public class MvxFluentBindingDescriptionSet<TOwner, TSource> where TOwner : class, IMvxBindingContextOwner
	{
		readonly TOwner _owner;
		readonly List<(object target, Func<MvxBindingDescription> description)> _items = new List<(object, Func<MvxBindingDescription>)>();

		public MvxFluentBindingDescriptionSet(TOwner owner) { _owner = owner; }

		public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target) where TTarget : class
		{
			var d = new MvxFluentBindingDescription<TTarget, TSource>(target);
			_items.Add((target, d.CreateDescription));
			return d;
		}

		/// <summary>A binding whose target is null is skipped, as no view exists to bind.</summary>
		public void Apply()
		{
			foreach (var (target, description) in _items)
				if (target != null) _owner.BindingContext.AddBinding(target, description());
			_items.Clear();
		}
	}

	public class MvxFluentBindingDescription<TTarget, TSource> where TTarget : class
	{
		readonly TTarget _target;
		readonly MvxBindingDescription _d = new MvxBindingDescription();

		public MvxFluentBindingDescription(TTarget target) { _target = target; }

		public MvxFluentBindingDescription<TTarget, TSource> For(string targetProperty) { _d.TargetName = targetProperty; return this; }
		public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty) => For(MemberPath(targetProperty.Body));
		public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePath) { _d.SourcePath = sourcePath; return this; }
		public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty) => To(MemberPath(sourceProperty.Body));
		public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object parameter = null)
		{
			_d.Converter = MvxValueConverterRegistry.Find(converterName);
			if (_d.Converter == null) Android.Util.Log.Warn("MvxBind", "Could not find named converter " + converterName);
			_d.ConverterParameter = parameter;
			return this;
		}
		public MvxFluentBindingDescription<TTarget, TSource> TwoWay() { _d.Mode = MvxBindingMode.TwoWay; return this; }
		public MvxFluentBindingDescription<TTarget, TSource> OneWay() { _d.Mode = MvxBindingMode.OneWay; return this; }

		internal MvxBindingDescription CreateDescription()
		{
			if (_d.TargetName == null) _d.TargetName = MvxTargetBinding.DefaultProperty(_target);
			return _d;
		}

		static string MemberPath(Expression e)
		{
			var parts = new List<string>();
			while (e is UnaryExpression u && (u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked)) e = u.Operand;
			while (e is MemberExpression m) { parts.Insert(0, m.Member.Name); e = m.Expression; }
			if (!(e is ParameterExpression)) throw new ArgumentException("Only property paths can be bound: " + e);
			return string.Join(".", parts);
		}
	}
}
