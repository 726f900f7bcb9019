// Stand-in for the Android OS/device part (Mono.Android LayoutInflater / MenuInflater), not the original: builds view trees and
// menus from the app's layout and menu files (Resources/layout/*.axml|xml, Resources/menu/*.xml next to the program).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;

namespace Android.Util
{
	/// <summary>The attributes of one element of a layout file (android:, local:/app: and other namespaces).</summary>
	public partial class XmlAttributeSet : Java.Lang.Object, IAttributeSet
	{
		public const string AndroidNamespace = "http://schemas.android.com/apk/res/android";
		readonly List<XAttribute> _attrs;
		public XmlAttributeSet(XElement element)
		{
			Element = element;
			_attrs = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
		}
		/// <summary>The layout file element (its name is the view's tag name).</summary>
		public XElement Element { get; }
		public string ElementName => Element.Name.LocalName;
		public int AttributeCount => _attrs.Count;
		public string GetAttributeName(int index) => _attrs[index].Name.LocalName;
		public string GetAttributeNamespace(int index) => _attrs[index].Name.NamespaceName;
		public string GetAttributeValue(int index) => _attrs[index].Value;
		XAttribute Find(string ns, string name) => _attrs.FirstOrDefault(a => a.Name.LocalName == name && (ns == null || a.Name.NamespaceName == ns));
		public string GetAttributeValue(string namespaceUri, string name) => Find(namespaceUri, name)?.Value;
		/// <summary>Value by local name in any namespace (e.g. "MvxBind", "MvxItemTemplate", "text").</summary>
		public string this[string name] => GetAttributeValue(null, name);
		public int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue) => ResourceIdManager.Resolve(GetAttributeValue(namespaceUri, attribute)) ?? defaultValue;
		/// <summary>
		/// Only the exact string "true" counts as true here. Android's attribute parsing also
		/// accepts "1" and "TRUE".
		/// </summary>
		public bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue) { var v = GetAttributeValue(namespaceUri, attribute); return v == null ? defaultValue : v == "true"; }
		/// <summary>
		/// Only plain decimal text parses here. Android's attribute integer parsing also accepts
		/// hexadecimal written with a 0x or # prefix.
		/// </summary>
		public int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue) => int.TryParse(GetAttributeValue(namespaceUri, attribute), out var v) ? v : defaultValue;
		public string IdAttribute => GetAttributeValue(AndroidNamespace, "id");
		public string ClassAttribute => (string)Element.Attribute("class");
		public string PositionDescription => "<" + ElementName + ">";
	}
}

namespace Android.Runtime
{
	public static partial class ResourceIdManager
	{
		static readonly ConcurrentDictionary<string, int> _generated = new ConcurrentDictionary<string, int>();
		static readonly ConcurrentDictionary<int, string> _generatedNames = new ConcurrentDictionary<int, string>();
		static int _nextGenerated = 0x7f7f0000;

		/// <summary>The id of a reference "@type/name", "@+id/name" or "?attr/name"; ids named only in layout files get a new number.</summary>
		public static int? Resolve(string reference)
		{
			if (string.IsNullOrEmpty(reference) || (reference[0] != '@' && reference[0] != '?')) return null;
			var parts = reference.Substring(1).TrimStart('+').Split('/');
			if (parts.Length != 2) return null;
			var type = parts[0].Contains(":") ? parts[0].Substring(parts[0].IndexOf(':') + 1) : parts[0];
			var id = GetId(type, parts[1]);
			if (id != 0 || type != "id") return id == 0 ? (int?)null : id;
			return _generated.GetOrAdd(parts[1], n => { var v = System.Threading.Interlocked.Increment(ref _nextGenerated); _generatedNames[v] = "id/" + n; return v; });
		}
		internal static string GeneratedName(int id) => _generatedNames.TryGetValue(id, out var n) ? n : null;
		static int GeneratedId(string name) => _generated.TryGetValue(name, out var v) ? v : 0;
	}
}

namespace Android.Views
{
	public partial class View
	{
		static int _nextViewId = 1;
		/// <summary>
		/// The first id returned here is 2 and the counter never wraps. Android's
		/// View.generateViewId starts at 1 and wraps before reaching the range used for resource
		/// ids.
		/// </summary>
		public static int GenerateViewId() => System.Threading.Interlocked.Increment(ref _nextViewId);
	}

	/// <summary>Builds view trees from layout files. Hooks for the binding layer: Factory/Factory2 may create a view for a tag
	/// name; ViewCreated (this inflater) and ViewInflated (all inflaters) are raised for each view made from a layout element,
	/// after its android: attributes are applied and before its children are added.</summary>
	public partial class LayoutInflater : Java.Lang.Object
	{
		static readonly ConcurrentDictionary<string, XDocument> _docs = new ConcurrentDictionary<string, XDocument>();
		static Dictionary<string, Type> _typesByFullName, _typesByName;
		static int _assemblyCount;

		protected LayoutInflater(Context context) { Context = context; }
		/// <summary>
		/// Each call returns a new inflater with no Factory or Factory2. Android instead returns
		/// the context's layout inflater service, so factories set on it are seen by later From
		/// calls on the same context.
		/// </summary>
		public static LayoutInflater From(Context context) => new LayoutInflater(context);
		public Context Context { get; }
		public virtual LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(newContext) { Factory = Factory, Factory2 = Factory2 };
		public IFactory Factory { get; set; }
		public IFactory2 Factory2 { get; set; }
		public event Action<View, IAttributeSet> ViewCreated;
		public static event Action<LayoutInflater, View, IAttributeSet> ViewInflated;

		public partial interface IFactory : IJavaObject { View OnCreateView(string name, Context context, IAttributeSet attrs); }
		public partial interface IFactory2 : IFactory { View OnCreateView(View parent, string name, Context context, IAttributeSet attrs); }

		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var el = Load("layout", resource).Root;
			if (el.Name.LocalName == "merge")
			{
				if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				InflateChildren(el, root);
				return root;
			}
			var view = CreateFromElement(el, root);
			if (root != null) view.LayoutParameters = root.GenerateLayoutParams(new XmlAttributeSet(el));
			InflateChildren(el, view);
			if (root != null && attachToRoot) { root.AddView(view); return root; }
			return view;
		}

		/// <summary>The layout or menu file of a resource id (file names compare case-insensitively, .axml or .xml).</summary>
		internal static XDocument Load(string type, int resource)
		{
			var names = ResourceIdManager.GetNames(resource).Where(n => n.StartsWith(type + "/")).Select(n => n.Substring(type.Length + 1)).ToList();
			if (names.Count == 0) throw new Resources.NotFoundException("Resource ID #0x" + resource.ToString("x") + " is no " + type);
			// Layouts and menus are read as plain XML files from a Resources folder beside the
			// program. Android reads compiled resources from the package instead.
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", type);
			var files = Directory.Exists(dir) ? Directory.GetFiles(dir).Where(f => f.EndsWith(".axml", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)).ToList() : new List<string>();
			var file = names.Select(n => files.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), n, StringComparison.OrdinalIgnoreCase))).FirstOrDefault(f => f != null);
			if (file == null) throw new Resources.NotFoundException("File Resources/" + type + "/" + names[0] + ".axml not found");
			return _docs.GetOrAdd(file, f => XDocument.Load(f));
		}

		void InflateChildren(XElement el, View parent)
		{
			if (!(parent is ViewGroup group)) return;
			foreach (var child in el.Elements())
			{
				var tag = child.Name.LocalName;
				// These children are skipped here. Android's inflater instead requests focus on
				// the parent view for requestFocus, and sets a keyed tag on the parent view for
				// tag.
				if (tag == "requestFocus" || tag == "tag") continue;
				if (tag == "include")
				{
					var layout = ResourceIdManager.Resolve((string)child.Attribute("layout")) ?? throw new InflateException("<include /> without a valid layout reference");
					var inner = Load("layout", layout).Root;
					if (inner.Name.LocalName == "merge") { InflateChildren(inner, group); continue; }
					var included = CreateFromElement(inner, group);
					var includeAttrs = new XmlAttributeSet(child);
					var id = includeAttrs.GetAttributeResourceValue(XmlAttributeSet.AndroidNamespace, "id", View.NoId);
					if (id != View.NoId) included.Id = id;
					var vis = includeAttrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "visibility");
					if (vis != null) included.Visibility = ParseVisibility(vis);
					var lp = includeAttrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "layout_width") != null ? includeAttrs : new XmlAttributeSet(inner);
					InflateChildren(inner, included);
					group.AddView(included, group.GenerateLayoutParams(lp));
					continue;
				}
				var view = CreateFromElement(child, group);
				var attrs = new XmlAttributeSet(child);
				InflateChildren(child, view);
				group.AddView(view, group.GenerateLayoutParams(attrs));
			}
		}

		View CreateFromElement(XElement el, View parent)
		{
			var name = el.Name.LocalName == "view" ? (string)el.Attribute("class") : el.Name.LocalName;
			var attrs = new XmlAttributeSet(el);
			var view = Factory2?.OnCreateView(parent, name, Context, attrs) ?? Factory?.OnCreateView(name, Context, attrs) ?? CreateView(name, attrs);
			ApplyAttributes(view, attrs);
			ViewCreated?.Invoke(view, attrs);
			ViewInflated?.Invoke(this, view, attrs);
			return view;
		}

		/// <summary>Creates a view for a tag name: plain names are Android.Widget/Views/Webkit types, dotted names are type names
		/// (case-insensitive, e.g. android.support.v7.widget.Toolbar, Calnetro.Droid.Controls.CalnetroEditText), else the last name part.</summary>
		public View CreateView(string name, IAttributeSet attrs)
		{
			var type = FindViewType(name) ?? throw new InflateException("Binary XML file: Error inflating class " + name);
			var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
			if (ctor != null) return (View)ctor.Invoke(new object[] { Context, attrs });
			ctor = type.GetConstructor(new[] { typeof(Context) }) ?? throw new InflateException("Error inflating class " + name + ": no (Context, IAttributeSet) constructor");
			return (View)ctor.Invoke(new object[] { Context });
		}

		static Type FindViewType(string name)
		{
			lock (_docs)
			{
				var own = typeof(View).Assembly;
				var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && (a == own || a.GetReferencedAssemblies().Any(n => n.Name == own.GetName().Name))).ToArray();
				if (_typesByFullName == null || assemblies.Length != _assemblyCount)
				{
					_assemblyCount = assemblies.Length;
					_typesByFullName = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
					_typesByName = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
					foreach (var asm in assemblies)
					{
						Type[] types;
						try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
						foreach (var t in types.Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition && t.IsPublic))
						{
							_typesByFullName[t.FullName] = t;
							if (!_typesByName.ContainsKey(t.Name) || t.Assembly == typeof(View).Assembly && t.Namespace.StartsWith("Android.Widget")) _typesByName[t.Name] = t;
						}
					}
				}
				if (!name.Contains('.'))
					foreach (var ns in new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." })
						if (_typesByFullName.TryGetValue(ns + name, out var t)) return t;
				if (_typesByFullName.TryGetValue(name, out var full)) return full;
				return _typesByName.TryGetValue(name.Split('.').Last(), out var simple) ? simple : null;
			}
		}

		static ViewStates ParseVisibility(string v) => v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;

		static InputTypes ParseInputType(string value)
		{
			InputTypes t = 0;
			foreach (var part in value.Split('|'))
				switch (part.Trim())
				{
					case "text": t |= InputTypes.ClassText; break;
					case "textPassword": t |= InputTypes.ClassText | InputTypes.TextVariationPassword; break;
					case "textVisiblePassword": t |= InputTypes.ClassText | InputTypes.TextVariationVisiblePassword; break;
					case "textEmailAddress": t |= InputTypes.ClassText | InputTypes.TextVariationEmailAddress; break;
					case "textPersonName": t |= InputTypes.ClassText | InputTypes.TextVariationPersonName; break;
					case "textUri": t |= InputTypes.ClassText | InputTypes.TextVariationUri; break;
					case "textMultiLine": t |= InputTypes.ClassText | InputTypes.TextFlagMultiLine; break;
					case "textCapSentences": t |= InputTypes.ClassText | InputTypes.TextFlagCapSentences; break;
					case "textCapWords": t |= InputTypes.ClassText | InputTypes.TextFlagCapWords; break;
					case "textNoSuggestions": t |= InputTypes.ClassText | InputTypes.TextFlagNoSuggestions; break;
					case "number": t |= InputTypes.ClassNumber; break;
					case "numberDecimal": t |= InputTypes.ClassNumber | InputTypes.NumberFlagDecimal; break;
					case "numberSigned": t |= InputTypes.ClassNumber | InputTypes.NumberFlagSigned; break;
					case "numberPassword": t |= InputTypes.ClassNumber | InputTypes.NumberVariationPassword; break;
					case "phone": t |= InputTypes.ClassPhone; break;
					case "date": t |= InputTypes.ClassDatetime | InputTypes.DatetimeVariationDate; break;
					case "time": t |= InputTypes.ClassDatetime | InputTypes.DatetimeVariationTime; break;
					case "datetime": t |= InputTypes.ClassDatetime; break;
				}
			return t;
		}

		/// <summary>Applies the android: attributes the stand-in keeps (id, text, hint, visibility, enabled, checked, inputType, ...).</summary>
		void ApplyAttributes(View view, XmlAttributeSet a)
		{
			// Android views read their own attributes in their constructors. Here the inflater
			// sets these properties after construction, including on views that a factory
			// returned.
			const string A = XmlAttributeSet.AndroidNamespace;
			var res = Context?.Resources ?? Resources.System;
			string Get(string n) => a.GetAttributeValue(A, n);
			string Text(string n) { var v = Get(n); return v == null ? null : res.ResolveValue(v); }
			int id = a.GetAttributeResourceValue(A, "id", View.NoId);
			if (id != View.NoId) view.Id = id;
			if (Get("visibility") is string vis) view.Visibility = ParseVisibility(vis);
			if (Get("enabled") is string en) view.Enabled = en == "true";
			if (Get("clickable") is string cl) view.Clickable = cl == "true";
			if (Get("focusable") is string fo) view.Focusable = fo == "true";
			if (Get("focusableInTouchMode") is string ft) view.FocusableInTouchMode = ft == "true";
			if (Text("tag") is string tag) view.Tag = tag;
			if (Text("contentDescription") is string cd) view.ContentDescription = cd;
			if (Get("background") is string bg) { var r = ResourceIdManager.Resolve(bg); if (r != null) view.SetBackgroundResource(r.Value); else if (bg.StartsWith("#")) view.SetBackgroundColor(Android.Graphics.Color.ParseColor(bg)); }
			if (Get("minHeight") is string mh) view.SetMinimumHeight((int)Resources.ParseDimension(res.ResolveValue(mh)));
			if (view is TextView tv)
			{
				if (Get("inputType") is string it) tv.InputType = ParseInputType(it);
				else if (Get("password") == "true") tv.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
				if (Get("maxLength") is string ml && int.TryParse(ml, out var max)) tv.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(max) });
				if (Get("singleLine") == "true") tv.SetSingleLine(true);
				if (Get("textAllCaps") == "true") tv.SetAllCaps(true);
				if (Get("textSize") is string ts) tv.TextSize = Resources.ParseDimension(res.ResolveValue(ts));
				if (Get("gravity") is string g) tv.Gravity = Gravities.Parse(g);
				if (Text("textColor") is string tc && tc.StartsWith("#")) tv.SetTextColor(Android.Graphics.Color.ParseColor(tc));
				if (Text("hint") is string hint) tv.Hint = hint;
				if (Text("text") is string text) tv.Text = text;
			}
			if (view is CompoundButton cb && Get("checked") is string ch) cb.Checked = ch == "true";
			if (view is LinearLayout ll)
			{
				if (Get("orientation") is string o) ll.Orientation = o == "vertical" ? Android.Widget.Orientation.Vertical : Android.Widget.Orientation.Horizontal;
				if (Get("gravity") is string g) ll.SetGravity(Gravities.Parse(g));
			}
			if (view is ImageView iv && ResourceIdManager.Resolve(Get("src")) is int src) iv.SetImageResource(src);
			if (view is ProgressBar pb && Get("indeterminate") == "true") pb.Indeterminate = true;
			if (view is AbsSpinner sp && Text("prompt") is string prompt && view is Spinner s) s.Prompt = prompt;
		}
	}

	public partial class InflateException : Java.Lang.RuntimeException { public InflateException(string message) : base(message) { } }

	/// <summary>Fills a menu from a menu file (item id, title, order, visible, enabled; groups are flattened).</summary>
	public partial class MenuInflater : Java.Lang.Object
	{
		public MenuInflater(Context context) { Context = context; }
		public Context Context { get; }
		public void Inflate(int menuRes, IMenu menu)
		{
			const string A = XmlAttributeSet.AndroidNamespace;
			var res = Context?.Resources ?? Resources.System;
			// Descendants also picks up items inside nested submenus and groups, so all of them
			// land in the top menu with group id 0. Android adds submenus as SubMenu objects and
			// gives grouped items their group's id.
			foreach (var item in LayoutInflater.Load("menu", menuRes).Root.Descendants().Where(e => e.Name.LocalName == "item"))
			{
				var a = new XmlAttributeSet(item);
				var added = menu.Add(0, a.GetAttributeResourceValue(A, "id", 0), a.GetAttributeIntValue(A, "orderInCategory", 0), res.ResolveValue(a.GetAttributeValue(A, "title")) ?? "");
				if (a.GetAttributeValue(A, "visible") == "false") added.SetVisible(false);
				if (a.GetAttributeValue(A, "enabled") == "false") added.SetEnabled(false);
			}
		}
	}
}
