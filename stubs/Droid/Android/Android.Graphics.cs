// Stand-in for the Android OS/device part (Mono.Android Android.Graphics), not the original: colors, rectangles, bitmaps,
// canvases and drawables keep their values (sizes, colors); nothing is rendered on this machine.
using System;
using System.Globalization;
using Android.Content.Res;

namespace Android.Graphics
{
	public partial struct Color
	{
		readonly int _argb;
		public Color(int argb) { _argb = argb; }
		public Color(int r, int g, int b) : this(r, g, b, 255) { }
		public Color(int r, int g, int b, int a) { _argb = (a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255); }
		public byte A => (byte)(_argb >> 24);
		public byte R => (byte)(_argb >> 16);
		public byte G => (byte)(_argb >> 8);
		public byte B => (byte)_argb;
		public int ToArgb() => _argb;
		public static implicit operator int(Color c) => c._argb;
		public static Color Rgb(int r, int g, int b) => new Color(r, g, b);
		public static Color Argb(int a, int r, int g, int b) => new Color(r, g, b, a);
		/// <summary>"#RRGGBB", "#AARRGGBB", "#RGB" or a colour name.</summary>
		public static Color ParseColor(string colorString)
		{
			var s = (colorString ?? "").Trim();
			if (s.StartsWith("#"))
			{
				s = s.Substring(1);
				// Also accepts the three- and four-digit forms, doubling each digit so "#F0A"
				// becomes "FFFF00AA". Android's parseColor throws IllegalArgumentException for
				// these.
				if (s.Length == 3 || s.Length == 4) s = string.Concat(System.Linq.Enumerable.Select(s, c => new string(c, 2)));
				if (s.Length == 6) s = "FF" + s;
				if (s.Length == 8 && uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v)) return new Color(unchecked((int)v));
			}
			// Only these few names are known here. Android also accepts others such as cyan and
			// magenta.
			switch (s.ToLowerInvariant())
			{
				case "black": return Black; case "white": return White; case "red": return Red; case "green": return Green; case "blue": return Blue;
				case "gray": case "grey": return Gray; case "yellow": return Yellow; case "transparent": return Transparent;
			}
			throw new Java.Lang.IllegalArgumentException("Unknown color");
		}
		public static Color Black => new Color(unchecked((int)0xFF000000));
		public static Color White => new Color(unchecked((int)0xFFFFFFFF));
		public static Color Red => new Color(unchecked((int)0xFFFF0000));
		public static Color Green => new Color(unchecked((int)0xFF00FF00));
		public static Color Blue => new Color(unchecked((int)0xFF0000FF));
		public static Color Gray => new Color(unchecked((int)0xFF888888));
		public static Color DarkGray => new Color(unchecked((int)0xFF444444));
		public static Color LightGray => new Color(unchecked((int)0xFFCCCCCC));
		public static Color Yellow => new Color(unchecked((int)0xFFFFFF00));
		public static Color Orange => new Color(unchecked((int)0xFFFFA500));
		public static Color AliceBlue => new Color(unchecked((int)0xFFF0F8FF));
		public static Color Transparent => new Color(0);
		public override string ToString() => "#" + _argb.ToString("X8");
	}

	public partial class Rect : Java.Lang.Object
	{
		public Rect() { }
		public Rect(int left, int top, int right, int bottom) { Set(left, top, right, bottom); }
		public int Left, Top, Right, Bottom;
		public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		public bool Contains(int x, int y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;
		public int Width() => Right - Left;
		public int Height() => Bottom - Top;
		public int CenterX() => (Left + Right) / 2;
		public int CenterY() => (Top + Bottom) / 2;
	}
	public partial class RectF : Java.Lang.Object { public RectF() { } public RectF(float l, float t, float r, float b) { Left = l; Top = t; Right = r; Bottom = b; } public float Left, Top, Right, Bottom; }
	public partial class Point : Java.Lang.Object { public Point() { } public Point(int x, int y) { X = x; Y = y; } public int X, Y; }

	[Flags] public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

	public partial class Typeface : Java.Lang.Object
	{
		Typeface(string name, TypefaceStyle style) { Name = name; Style = style; }
		public string Name { get; }
		public TypefaceStyle Style { get; }
		public bool IsBold => (Style & TypefaceStyle.Bold) != 0;
		public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);
		public static Typeface DefaultBold { get; } = new Typeface("sans-serif", TypefaceStyle.Bold);
		public static Typeface SansSerif { get; } = Default;
		public static Typeface Monospace { get; } = new Typeface("monospace", TypefaceStyle.Normal);
		public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.Name ?? "sans-serif", style);
		public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName, style);
		/// <summary>A font from the app's assets (the file must exist, as on the device).</summary>
		public static Typeface CreateFromAsset(AssetManager mgr, string path) { using (mgr.Open(path)) { } return new Typeface(path, TypefaceStyle.Normal); }
	}

	public partial class Bitmap : Java.Lang.Object
	{
		Bitmap(int width, int height, Config config, byte[] data) { Width = width; Height = height; BitmapConfig = config; Data = data; }
		public int Width { get; }
		public int Height { get; }
		public Config BitmapConfig { get; }
		/// <summary>The encoded image it was decoded from, if any.</summary>
		public byte[] Data { get; }
		public int ByteCount => Width * Height * 4;
		public bool IsRecycled { get; private set; }
		public void Recycle() => IsRecycled = true;
		public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, config, null);
		/// <summary>
		/// Only the size changes. The source's encoded bytes and config are kept as they are.
		/// </summary>
		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(dstWidth, dstHeight, src.BitmapConfig, src.Data);
		internal static Bitmap Decoded(int width, int height, byte[] data) => new Bitmap(width, height, Config.Argb8888, data);

		public sealed partial class Config : Java.Lang.Object
		{
			readonly string _name;
			Config(string name) { _name = name; }
			public static Config Argb8888 { get; } = new Config("ARGB_8888");
			public static Config Rgb565 { get; } = new Config("RGB_565");
			public static Config Alpha8 { get; } = new Config("ALPHA_8");
			public override string ToString() => _name;
		}
		public sealed partial class CompressFormat : Java.Lang.Object
		{
			CompressFormat() { }
			public static CompressFormat Png { get; } = new CompressFormat();
			public static CompressFormat Jpeg { get; } = new CompressFormat();
		}
		/// <summary>
		/// Writes the bytes the bitmap was decoded from, whatever the format and quality. For a
		/// bitmap made by CreateBitmap it writes nothing and returns false, where Android would
		/// encode the pixels.
		/// </summary>
		public bool Compress(CompressFormat format, int quality, System.IO.Stream stream) { if (Data != null) stream.Write(Data, 0, Data.Length); return Data != null; }
	}

	/// <summary>Reads the size from PNG, GIF and JPEG headers; the bytes are kept, nothing is decoded further.</summary>
	public static partial class BitmapFactory
	{
		public partial class Options : Java.Lang.Object
		{
			public bool InPurgeable { get; set; }
			public bool InJustDecodeBounds { get; set; }
			/// <summary>
			/// Never read by decoding, so the reported size is always the full size. Android
			/// divides it by this factor.
			/// </summary>
			public int InSampleSize { get; set; } = 1;
			public int OutWidth { get; set; }
			public int OutHeight { get; set; }
		}
		public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => DecodeByteArray(data, offset, length, null);
		public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
		{
			// Formats other than PNG, GIF and JPEG give null here, while Android also decodes
			// formats such as WebP and BMP.
			if (data == null || length <= 0) return null;
			var bytes = new byte[length];
			Array.Copy(data, offset, bytes, 0, length);
			if (!Size(bytes, out int w, out int h)) return null;
			if (opts != null) { opts.OutWidth = w; opts.OutHeight = h; if (opts.InJustDecodeBounds) return null; }
			return Bitmap.Decoded(w, h, bytes);
		}
		public static Bitmap DecodeStream(System.IO.Stream stream) { var ms = new System.IO.MemoryStream(); stream.CopyTo(ms); var b = ms.ToArray(); return DecodeByteArray(b, 0, b.Length); }
		public static Bitmap DecodeFile(string pathName) { if (!System.IO.File.Exists(pathName)) return null; var b = System.IO.File.ReadAllBytes(pathName); return DecodeByteArray(b, 0, b.Length); }
		static bool Size(byte[] b, out int w, out int h)
		{
			w = h = 0;
			if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G') { w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19]; h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]; return true; }
			if (b.Length > 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F') { w = b[6] | b[7] << 8; h = b[8] | b[9] << 8; return true; }
			if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < b.Length)
				{
					if (b[i] != 0xFF) return false;
					int marker = b[i + 1], len = b[i + 2] << 8 | b[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) { h = b[i + 5] << 8 | b[i + 6]; w = b[i + 7] << 8 | b[i + 8]; return true; }
					i += 2 + len;
				}
			}
			return false;
		}
	}

	public partial class Canvas : Java.Lang.Object
	{
		public Canvas() { }
		public Canvas(Bitmap bitmap) { Bitmap = bitmap; }
		public Bitmap Bitmap { get; }
		public int Width => Bitmap?.Width ?? 0;
		public int Height => Bitmap?.Height ?? 0;
		/// <summary>
		/// The drawing calls do nothing, so the canvas's bitmap is never changed.
		/// </summary>
		public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint) { }
		public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint) { }
		public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) { }
		public bool ClipPath(Path path) => true;
		public void DrawColor(Color color) { }
		public void DrawPath(Path path, Paint paint) { }
	}

	public partial class Matrix : Java.Lang.Object
	{
		public float ScaleX { get; private set; } = 1;
		public float ScaleY { get; private set; } = 1;
		public void SetScale(float sx, float sy) { ScaleX = sx; ScaleY = sy; }
	}

	[Flags] public enum PaintFlags { AntiAlias = 1, FilterBitmap = 2, Dither = 4, UnderlineText = 8, StrikeThruText = 16 }

	public partial class Paint : Java.Lang.Object
	{
		public Paint() { }
		public Paint(PaintFlags flags) { Flags = flags; }
		public PaintFlags Flags { get; set; }
		public Color Color { get; set; }
		public float StrokeWidth { get; set; }
		public Style PaintStyle { get; private set; } = Style.Fill;
		public void SetStyle(Style style) => PaintStyle = style;
		public sealed partial class Style : Java.Lang.Object
		{
			Style() { }
			public static Style Fill { get; } = new Style();
			public static Style Stroke { get; } = new Style();
			public static Style FillAndStroke { get; } = new Style();
		}
	}

	public partial class Path : Java.Lang.Object
	{
		float _x, _y;
		public System.Collections.Generic.List<PointF> Points { get; } = new System.Collections.Generic.List<PointF>();
		public void MoveTo(float x, float y) { _x = x; _y = y; Points.Add(new PointF(x, y)); }
		/// <summary>
		/// Only records the end point, and Close adds no closing segment.
		/// </summary>
		public void LineTo(float x, float y) => MoveTo(x, y);
		public void RLineTo(float dx, float dy) => MoveTo(_x + dx, _y + dy);
		public void Close() { }
		public void Reset() => Points.Clear();
	}
	public partial class PointF : Java.Lang.Object { public PointF(float x, float y) { X = x; Y = y; } public float X, Y; }
}

namespace Android.Graphics.Drawables
{
	public partial class Drawable : Java.Lang.Object
	{
		public int ResourceId { get; set; }
		public virtual int IntrinsicWidth => -1;
		public virtual int IntrinsicHeight => -1;
		public Rect Bounds { get; } = new Rect();
		public void SetBounds(int left, int top, int right, int bottom) => Bounds.Set(left, top, right, bottom);
		public virtual void Draw(Canvas canvas) { }
		public int Alpha { get; set; } = 255;
		/// <summary>
		/// The filter is ignored. GradientDrawable's setters below are ignored as well.
		/// </summary>
		public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
	}
	public partial class ColorDrawable : Drawable { public ColorDrawable() { } public ColorDrawable(Color color) { Color = color; } public Color Color { get; set; } }
	public partial class BitmapDrawable : Drawable
	{
		public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
		public BitmapDrawable(Resources res, Bitmap bitmap) : this(bitmap) { }
		public Bitmap Bitmap { get; }
		public override int IntrinsicWidth => Bitmap?.Width ?? -1;
		public override int IntrinsicHeight => Bitmap?.Height ?? -1;
	}
	public partial class ShapeDrawable : Drawable
	{
		public ShapeDrawable() { }
		public ShapeDrawable(Shapes.Shape shape) { Shape = shape; }
		public Shapes.Shape Shape { get; set; }
		public Paint Paint { get; } = new Paint();
		public override int IntrinsicWidth => (int)(Shape?.Width ?? -1);
		public override int IntrinsicHeight => (int)(Shape?.Height ?? -1);
	}
	public partial class GradientDrawable : Drawable { public void SetColor(Color color) { } public void SetCornerRadius(float radius) { } public void SetStroke(int width, Color color) { } }
}

namespace Android.Graphics.Drawables.Shapes
{
	public abstract partial class Shape : Java.Lang.Object { public float Width { get; protected set; } public float Height { get; protected set; } }
	public partial class PathShape : Shape { public PathShape(Path path, float stdWidth, float stdHeight) { Path = path; Width = stdWidth; Height = stdHeight; } public Path Path { get; } }
	public partial class RectShape : Shape { }
	public partial class OvalShape : Shape { }
}

namespace Android.Graphics
{
	public static partial class PorterDuff
	{
		public sealed partial class Mode : Java.Lang.Object { Mode() { } public static Mode SrcIn { get; } = new Mode(); public static Mode SrcAtop { get; } = new Mode(); public static Mode Multiply { get; } = new Mode(); }
	}
}
