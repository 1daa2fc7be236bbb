// Stand-in of Mono.Android's Android.Graphics: colours that really parse, bitmaps that know their
// real size from the image file's header, typefaces loaded from the app's assets. No drawing.
using System;
using System.Globalization;
using System.IO;
using Android.Content.Res;
using Android.Host;

namespace Android.Graphics
{
	public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

	public struct Color
	{
		public byte A, R, G, B;

		public Color(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }

		public static Color Black { get { return Argb(255, 0, 0, 0); } }
		public static Color White { get { return Argb(255, 255, 255, 255); } }
		public static Color Transparent { get { return Argb(0, 0, 0, 0); } }
		public static Color DarkGray { get { return Argb(255, 0x44, 0x44, 0x44); } }
		public static Color LightGray { get { return Argb(255, 0xcc, 0xcc, 0xcc); } }
		public static Color Green { get { return Argb(255, 0, 255, 0); } }

		public static Color Rgb(int red, int green, int blue) { return Argb(255, red, green, blue); }
		public static Color Argb(int alpha, int red, int green, int blue) { return new Color(red, green, blue, alpha); }

		/// <summary>#RRGGBB, #AARRGGBB or one of Android's colour names; anything else throws.</summary>
		public static Color ParseColor(string colorString)
		{
			string s = colorString ?? "";
			if (s.StartsWith("#") && (s.Length == 7 || s.Length == 9)
				&& uint.TryParse(s.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v))
			{
				if (s.Length == 7)
					v |= 0xff000000;
				return Argb((int)(v >> 24), (int)(v >> 16) & 255, (int)(v >> 8) & 255, (int)v & 255);
			}
			switch (s.ToLowerInvariant())
			{
				case "black": return Black;
				case "white": return White;
				case "red": return Rgb(255, 0, 0);
				case "green": return Green;
				case "blue": return Rgb(0, 0, 255);
				case "yellow": return Rgb(255, 255, 0);
				case "cyan": case "aqua": return Rgb(0, 255, 255);
				case "magenta": case "fuchsia": return Rgb(255, 0, 255);
				case "gray": case "grey": return Rgb(0x88, 0x88, 0x88);
				case "lightgray": case "lightgrey": return LightGray;
				case "darkgray": case "darkgrey": return DarkGray;
				case "transparent": return Transparent;
			}
			throw new ArgumentException("Unknown color");
		}

		public int ToArgb() { return (A << 24) | (R << 16) | (G << 8) | B; }
		public override string ToString() { return "#" + ToArgb().ToString("x8"); }
		public static implicit operator int(Color c) { return c.ToArgb(); }
	}

	public class Point : Java.Lang.Object
	{
		public int X;
		public int Y;
	}

	public sealed class Bitmap : Java.Lang.Object
	{
		internal Bitmap(string path, int width, int height) { Path = path; Width = width; Height = height; }

		public string Path { get; }
		public int Width { get; }
		public int Height { get; }
		public bool IsRecycled { get; private set; }
		/// <summary>
		/// Only sets the flag here, since this stub holds no pixels; Android's Recycle also frees
		/// the bitmap's pixel memory.
		/// </summary>
		public void Recycle() { IsRecycled = true; }

		public sealed class Config : Java.Lang.Object
		{
			public static Config Rgb565 { get; } = new Config();
		}
	}

	public class BitmapFactory : Java.Lang.Object
	{
		public static Bitmap DecodeFile(string pathName) { return DecodeFile(pathName, null); }

		/// <summary>Null for a missing or unreadable image, else a bitmap of the image's size
		/// divided by InSampleSize (a power of two, as Android rounds it).</summary>
		public static Bitmap DecodeFile(string pathName, Options opts)
		{
			int[] size;
			try
			{
				size = ImageSize(File.ReadAllBytes(pathName));
			}
			catch (Exception)
			{
				return null;
			}
			if (size == null)
				return null;
			int sample = 1;
			while (opts != null && sample * 2 <= opts.InSampleSize)
				sample *= 2;
			return new Bitmap(pathName, Math.Max(1, size[0] / sample), Math.Max(1, size[1] / sample));
		}

		/// <summary>
		/// Reads only the width and height from the header of a PNG, GIF, BMP or JPEG file. Any
		/// other format gives null, and so a null bitmap, including WebP, which Android decodes.
		/// </summary>
		static int[] ImageSize(byte[] b)
		{
			if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
				return new[] { BigEndian(b, 16), BigEndian(b, 20) };
			if (b.Length > 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
				return new[] { b[6] | b[7] << 8, b[8] | b[9] << 8 };
			if (b.Length > 26 && b[0] == 'B' && b[1] == 'M')
				return new[] { BitConverter.ToInt32(b, 18), Math.Abs(BitConverter.ToInt32(b, 22)) };
			if (b.Length > 4 && b[0] == 0xff && b[1] == 0xd8)
			{
				// JPEG: walk the segments to the frame header (SOF0..SOF15 but DHT, JPG, DAC).
				int i = 2;
				while (i + 9 < b.Length && b[i] == 0xff)
				{
					int marker = b[i + 1];
					int length = b[i + 2] << 8 | b[i + 3];
					if (marker >= 0xc0 && marker <= 0xcf && marker != 0xc4 && marker != 0xc8 && marker != 0xcc)
						return new[] { b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6] };
					i += 2 + length;
				}
			}
			return null;
		}

		static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }

		public class Options : Java.Lang.Object
		{
			public int InSampleSize { get; set; }
			public bool InScaled { get; set; }
			public bool InDither { get; set; }
			public bool InPurgeable { get; set; }
			public bool InPreferQualityOverSpeed { get; set; }
			public Bitmap.Config InPreferredConfig { get; set; }
		}
	}

	public class Typeface : Java.Lang.Object
	{
		Typeface(string name) { Name = name; }

		public string Name { get; }

		/// <summary>Fails for a font that is not among the app's assets, as on Android.</summary>
		public static Typeface CreateFromAsset(AssetManager mgr, string path)
		{
			if (!File.Exists(DeviceHost.AssetFile(path)))
				throw new InvalidOperationException("Font asset not found " + path);
			return new Typeface(path);
		}
	}
}

namespace Android.Graphics.Drawables
{
	public abstract class Drawable : Java.Lang.Object
	{
		public virtual int IntrinsicWidth { get { return -1; } }
		public virtual int IntrinsicHeight { get { return -1; } }
		public int[] Bounds { get; private set; } = new int[4];
		public void SetBounds(int left, int top, int right, int bottom) { Bounds = new[] { left, top, right, bottom }; }
	}

	public class BitmapDrawable : Drawable
	{
		/// <summary>
		/// The Resources argument is ignored, so the intrinsic size is the bitmap's pixel size.
		/// Android scales it by the resources' display density.
		/// </summary>
		public BitmapDrawable(Resources res, Bitmap bitmap) { Bitmap = bitmap; }

		public Bitmap Bitmap { get; }
		public override int IntrinsicWidth { get { return Bitmap?.Width ?? -1; } }
		public override int IntrinsicHeight { get { return Bitmap?.Height ?? -1; } }
	}

	public class LevelListDrawable : Drawable
	{
		Drawable current;

		/// <summary>
		/// Only the first drawable added is kept, and the level range is ignored. Android picks the
		/// drawable whose range holds the current level.
		/// </summary>
		public virtual void AddLevel(int low, int high, Drawable drawable) { current ??= drawable; }
		public override int IntrinsicWidth { get { return current?.IntrinsicWidth ?? -1; } }
		public override int IntrinsicHeight { get { return current?.IntrinsicHeight ?? -1; } }
	}
}
