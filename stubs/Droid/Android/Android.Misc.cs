// Stand-in for the Android OS/device part (Mono.Android Android.Text, Android.Util, Android.Webkit, Android.Net,
// Android.Telephony, Android.Icu.Text), not the original: plain values and device answers from the device settings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Runtime;

namespace Android.Text
{
	[Flags]
	public enum InputTypes
	{
		Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4,
		TextVariationUri = 16, TextVariationEmailAddress = 32, TextVariationPersonName = 96, TextVariationPassword = 128, TextVariationVisiblePassword = 144,
		TextFlagCapCharacters = 4096, TextFlagCapWords = 8192, TextFlagCapSentences = 16384, TextFlagMultiLine = 131072, TextFlagNoSuggestions = 524288,
		NumberFlagSigned = 4096, NumberFlagDecimal = 8192, NumberVariationPassword = 16, DatetimeVariationDate = 16, DatetimeVariationTime = 32
	}

	public partial interface ISpanned : Java.Lang.ICharSequence { }
	public partial interface IEditable : ISpanned { }

	/// <summary>Styled text: only the plain text is kept.</summary>
	public partial class SpannableString : Java.Lang.Object, ISpanned
	{
		readonly string _text;
		public SpannableString(string text) { _text = text ?? ""; }
		public SpannableString(Java.Lang.ICharSequence text) : this(text?.ToString()) { }
		public int Length() => _text.Length;
		public char CharAt(int index) => _text[index];
		public IEnumerator<char> GetEnumerator() => _text.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _text.GetEnumerator();
		public override string ToString() => _text;
	}
	public partial class Editable : SpannableString, IEditable { public Editable(string text) : base(text) { } }

	public static partial class Html
	{
		/// <summary>HTML to styled text: tags are dropped, entities decoded, &lt;br&gt;/&lt;p&gt; become line breaks.</summary>
		public static ISpanned FromHtml(string source)
		{
			var s = Regex.Replace(source ?? "", @"<\s*br\s*/?\s*>|</\s*p\s*>", "\n", RegexOptions.IgnoreCase);
			s = Regex.Replace(s, "<[^>]*>", "");
			return new SpannableString(System.Net.WebUtility.HtmlDecode(s));
		}
		/// <summary>
		/// The flags are ignored here. On Android, ModeLegacy separates block elements with two
		/// line breaks and ModeCompact with one, while this stub gives the same text for both.
		/// </summary>
		public static ISpanned FromHtml(string source, FromHtmlOptions flags) => FromHtml(source);
	}
	public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

	public partial interface IInputFilter : IJavaObject
	{
		Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
	}
	public static partial class InputFilterExtensions
	{
		public static string Filter(this IInputFilter f, Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend) => f.FilterFormatted(source, start, end, dest, dstart, dend)?.ToString();
	}
	/// <summary>Keeps at most Max characters.</summary>
	public partial class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
	{
		public InputFilterLengthFilter(int max) { Max = max; }
		public int Max { get; }
		public Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
		{
			var s = source?.ToString() ?? "";
			// Unlike Android's LengthFilter, this ignores dest, dstart, dend, start and end and
			// cuts the whole source to Max. Typing into text that already holds Max characters is
			// still accepted here, where Android would return an empty string. Null means the
			// source is kept as it is.
			return s.Length <= Max ? null : new Java.Lang.String(s.Substring(0, Max));
		}
	}

	public partial class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
		public IEnumerable<char> Text { get; }
		public int Start { get; }
		public int BeforeCount { get; }
		public int AfterCount { get; }
	}
	public partial class AfterTextChangedEventArgs : EventArgs { public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; } public IEditable Editable { get; } }

	public static partial class TextUtils { public static bool IsEmpty(string str) => string.IsNullOrEmpty(str); }
}

namespace Android.Util
{
	/// <summary>The attributes of a layout file element. A null namespace matches an attribute of that local name in any namespace.</summary>
	public partial interface IAttributeSet : IJavaObject
	{
		int AttributeCount { get; }
		string GetAttributeName(int index);
		string GetAttributeValue(int index);
		string GetAttributeValue(string namespaceUri, string name);
		int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);
		bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);
		int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue);
		string IdAttribute { get; }
		string ClassAttribute { get; }
		string PositionDescription { get; }
	}

	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }
	public enum DisplayMetricsDensity { Low = 120, Medium = 160, Default = 160, High = 240, Xhigh = 320, Xxhigh = 480 }

	/// <summary>Screen size from the settings "ScreenWidth"/"ScreenHeight" (pixels), density from "Density".</summary>
	public partial class DisplayMetrics : Java.Lang.Object
	{
		static int Setting(string key, int def) => int.TryParse(AndroidSettings.Get(key, null), out var v) ? v : def;
		int? _width, _height; float? _density;
		public int WidthPixels { get => _width ?? Setting("ScreenWidth", 1080); set => _width = value; }
		public int HeightPixels { get => _height ?? Setting("ScreenHeight", 1920); set => _height = value; }
		public float Density
		{
			get => _density ?? (float.TryParse(AndroidSettings.Get("Density", null), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : 1f);
			set => _density = value;
		}
		/// <summary>
		/// Fixed to Density here. On Android the scaled density also includes the user's font size
		/// setting, so Sp and Dip conversions can differ there.
		/// </summary>
		public float ScaledDensity => Density;
		public DisplayMetricsDensity DensityDpi => (DisplayMetricsDensity)(int)(Density * 160);
		/// <summary>
		/// Derived from Density in this stub, whereas Android reports the screen's measured pixels
		/// per inch. With Density 2, Xdpi is 320, so ApplyDimension turns 1 mm into about 12.6 px.
		/// </summary>
		public float Xdpi => Density * 160;
		public float Ydpi => Density * 160;
	}

	public static partial class TypedValue
	{
		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			switch (unit)
			{
				case ComplexUnitType.Dip: return value * metrics.Density;
				case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
				case ComplexUnitType.Pt: return value * metrics.Xdpi / 72;
				case ComplexUnitType.In: return value * metrics.Xdpi;
				case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
				default: return value;
			}
		}
	}

	public static partial class Log
	{
		public static int Debug(string tag, string msg) => Write("D", tag, msg);
		public static int Info(string tag, string msg) => Write("I", tag, msg);
		public static int Warn(string tag, string msg) => Write("W", tag, msg);
		public static int Error(string tag, string msg) => Write("E", tag, msg);
		public static int Verbose(string tag, string msg) => Write("V", tag, msg);
		/// <summary>
		/// Returns 0 here, while Android's Log methods return the number of bytes written.
		/// </summary>
		static int Write(string level, string tag, string msg) { Console.Error.WriteLine(level + "/" + tag + ": " + msg); return 0; }
	}
}

namespace Android.Views.InputMethods
{
	public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }
}

namespace Android.Webkit
{
	/// <summary>Shows nothing: keeps the address or data it was asked to load.</summary>
	public partial class WebView : Android.Widget.FrameLayout
	{
		public WebView(Context context) : base(context) { }
		public WebView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
		public WebSettings Settings { get; } = new WebSettings();
		public string Url { get; private set; }
		public string Data { get; private set; }
		public WebChromeClient WebChromeClient { get; private set; }
		public WebViewClient WebViewClient { get; private set; }
		public void LoadUrl(string url) { Url = url; Data = null; }
		public void LoadData(string data, string mimeType, string encoding) { Url = null; Data = data; }
		public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) { Url = baseUrl; Data = data; }
		public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;
		public void SetWebViewClient(WebViewClient client) => WebViewClient = client;
		public void StopLoading() { }
		public void Reload() { }
		/// <summary>
		/// Always false here because nothing is loaded or navigated, while Android tracks the back
		/// history.
		/// </summary>
		public bool CanGoBack() => false;
		public void GoBack() { }
	}

	public partial class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
		public bool UseWideViewPort { get; set; }
		public bool LoadWithOverviewMode { get; set; }
		public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
		public bool DomStorageEnabled { get; set; }
		public bool BuiltInZoomControls { get; set; }
		public bool DisplayZoomControls { get; set; }
		public bool AllowFileAccess { get; set; }
		public RenderPriority Priority { get; private set; }
		public LayoutAlgorithm Algorithm { get; private set; }
		public PluginState Plugins { get; private set; }
		public void SetRenderPriority(RenderPriority priority) => Priority = priority;
		public void SetLayoutAlgorithm(LayoutAlgorithm l) => Algorithm = l;
		public void SetPluginState(PluginState state) => Plugins = state;
		public sealed partial class RenderPriority : Java.Lang.Object { RenderPriority() { } public static RenderPriority Normal { get; } = new RenderPriority(); public static RenderPriority High { get; } = new RenderPriority(); public static RenderPriority Low { get; } = new RenderPriority(); }
		public sealed partial class LayoutAlgorithm : Java.Lang.Object { LayoutAlgorithm() { } public static LayoutAlgorithm Normal { get; } = new LayoutAlgorithm(); public static LayoutAlgorithm SingleColumn { get; } = new LayoutAlgorithm(); public static LayoutAlgorithm NarrowColumns { get; } = new LayoutAlgorithm(); }
		public sealed partial class PluginState : Java.Lang.Object { PluginState() { } public static PluginState On { get; } = new PluginState(); public static PluginState Off { get; } = new PluginState(); public static PluginState OnDemand { get; } = new PluginState(); }
	}
	public partial class WebChromeClient : Java.Lang.Object { }
	public partial class WebViewClient : Java.Lang.Object { }
}

namespace Android.Net
{
	public partial class Uri : Java.Lang.Object
	{
		readonly string _s;
		Uri(string s) { _s = s; }
		public static Uri Parse(string uriString) => new Uri(uriString);
		public string Scheme => _s.Contains(":") ? _s.Substring(0, _s.IndexOf(':')) : null;
		public string Path => System.Uri.TryCreate(_s, UriKind.Absolute, out var u) ? u.AbsolutePath : _s;
		public override string ToString() => _s;
	}

	public enum ConnectivityType { Mobile = 0, Wifi = 1, Ethernet = 9 }

	/// <summary>Connectivity as the device settings say ("NetworkConnected", default true; "NetworkType" wifi/mobile).</summary>
	public partial class ConnectivityManager : Java.Lang.Object
	{
		internal static readonly ConnectivityManager Instance = new ConnectivityManager();
		public NetworkInfo ActiveNetworkInfo => AndroidSettings.Get("NetworkConnected", "true") == "true" ? new NetworkInfo() : null;
		public NetworkInfo GetNetworkInfo(ConnectivityType type) => ActiveNetworkInfo?.Type == type ? ActiveNetworkInfo : null;
	}
	public partial class NetworkInfo : Java.Lang.Object
	{
		/// <summary>
		/// Always true in this stub, while Android reports the network's real state. A missing
		/// connection shows only as ActiveNetworkInfo being null.
		/// </summary>
		public bool IsConnected => true;
		public bool IsConnectedOrConnecting => true;
		public bool IsAvailable => true;
		public ConnectivityType Type => AndroidSettings.Get("NetworkType", "wifi") == "mobile" ? ConnectivityType.Mobile : ConnectivityType.Wifi;
		public string TypeName => Type == ConnectivityType.Wifi ? "WIFI" : "MOBILE";
	}
}

namespace Android.Telephony
{
	public enum SimState { Unknown = 0, Absent = 1, PinRequired = 2, PukRequired = 3, NetworkLocked = 4, Ready = 5 }

	/// <summary>SIM state from the device setting "SimState" (default Ready).</summary>
	public partial class TelephonyManager : Java.Lang.Object
	{
		internal static readonly TelephonyManager Instance = new TelephonyManager();
		public SimState SimState => Enum.TryParse<SimState>(AndroidSettings.Get("SimState", "Ready"), true, out var s) ? s : SimState.Ready;
		public string Line1Number => AndroidSettings.Get("PhoneNumber", "");
		public string NetworkOperatorName => AndroidSettings.Get("NetworkOperator", "");
	}
}

namespace Android.Icu.Text
{
	public partial class SimpleDateFormat : Java.Lang.Object { public SimpleDateFormat(string pattern) { Pattern = pattern; } public string Pattern { get; } }
}
