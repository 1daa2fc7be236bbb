// Stand-in of Mono.Android's Android.Text, Android.Util, Android.Runtime, Android.Animation and
// the framework's Android.Resource ids: only what the app calls. Html.FromHtml gives the text a
// TextView shows and asks the app's image getter for each image, as Android does.
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.Graphics.Drawables;
using Java.Lang;

namespace Android.Text
{
	public interface ISpanned : ICharSequence { }

	[Flags]
	public enum InputTypes { ClassText = 1, TextVariationPassword = 0x80 }

	public class TextUtils : Java.Lang.Object
	{
		public sealed class TruncateAt : Java.Lang.Object
		{
			public static TruncateAt End { get; } = new TruncateAt();
		}
	}

	public class Html : Java.Lang.Object
	{
		public interface IImageGetter
		{
			Drawable GetDrawable(string source);
		}

		public interface ITagHandler { }

		sealed class Spanned : Java.Lang.Object, ISpanned
		{
			readonly string text;
			public Spanned(string text) { this.text = text; }
			public override string ToString() { return text; }
		}

		static readonly Regex Tag = new Regex(@"<(/?)([a-zA-Z0-9]+)([^>]*)>", RegexOptions.Singleline);
		static readonly Regex Source = new Regex(@"src\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);

		public static ISpanned FromHtml(string source) { return FromHtml(source, null, null); }

		/// <summary>The plain text: tags dropped, entities decoded, white space folded as HTML does,
		/// &lt;br&gt; a line break and a paragraph a blank line; an image becomes U+FFFC after its
		/// drawable is asked of the getter.</summary>
		public static ISpanned FromHtml(string source, IImageGetter imageGetter, ITagHandler tagHandler)
		{
			var text = new StringBuilder();
			int at = 0;
			foreach (Match tag in Tag.Matches(source ?? ""))
			{
				text.Append(Fold(source.Substring(at, tag.Index - at)));
				at = tag.Index + tag.Length;
				string name = tag.Groups[2].Value.ToLowerInvariant();
				bool closing = tag.Groups[1].Value == "/";
				if (name == "br")
					text.Append('\n');
				else if ((name == "p" || name == "div" || (name.Length == 2 && name[0] == 'h' && char.IsDigit(name[1]))) && text.Length > 0)
					text.Append(closing ? "\n\n" : (text[text.Length - 1] == '\n' ? "" : "\n\n"));
				else if (name == "img" && !closing)
				{
					Match src = Source.Match(tag.Groups[3].Value);
					string path = WebUtility.HtmlDecode(src.Groups[1].Value + src.Groups[2].Value + src.Groups[3].Value);
					imageGetter?.GetDrawable(path);
					text.Append('\uFFFC');
				}
			}
			text.Append(Fold(source == null ? "" : source.Substring(at)));
			return new Spanned(text.ToString().Trim('\n'));
		}

		static string Fold(string html)
		{
			return WebUtility.HtmlDecode(Regex.Replace(html, @"\s+", " "));
		}
	}
}

namespace Android.Text.Method
{
	public interface IMovementMethod { }
	public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod { }
}

namespace Android.Util
{
	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density { get; set; }
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
	}

	/// <summary>Named by the app in a using alias only.</summary>
	public class Attribute : Java.Lang.Object { }
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		/// <summary>Ids are final in this build: nothing to update.</summary>
		public static void UpdateIdValues() { }
	}
}

namespace Android.Animation
{
	public class TimeAnimator : Java.Lang.Object { }
}

namespace Android
{
	/// <summary>The framework's own resource ids the app names.</summary>
	public sealed class Resource
	{
		public sealed class Attribute { public const int AlertDialogIcon = 16843605; }
		public sealed class Drawable { public const int IcDialogAlert = 17301543; }
		public sealed class Id
		{
			public const int List = 16908298;
			public const int Text1 = 16908308;
		}
		public sealed class Layout
		{
			public const int SimpleListItem1 = 17367043;
			public const int SimpleSpinnerDropDownItem = 17367049;
			public const int SimpleSpinnerItem = 17367048;
		}
	}
}

// Namespaces of Mono.Android that the app imports but takes nothing from.
namespace Android.App.Backup { internal class Unused { } }
namespace Android.Views.Animations { internal class Unused { } }
namespace Android.Graphics.Drawables.Shapes { internal class Unused { } }
namespace Android.Text.Style { internal class Unused { } }
namespace Android.Text.Util { internal class Unused { } }
namespace Android.Text.Format { internal class Unused { } }
namespace Android.Webkit { internal class Unused { } }
namespace Android.Media { internal class Unused { } }
namespace Android.Media.Session { internal class Unused { } }
namespace Android.Provider { internal class Unused { } }
namespace Android.Preferences { internal class Unused { } }
namespace Android.Gestures { internal class Unused { } }
namespace Android.Database { internal class Unused { } }
namespace Android.Renderscripts { internal class Unused { } }
namespace Android.Locations { internal class Unused { } }
namespace Android.Annotation { internal class Unused { } }
namespace Android.Speech.Tts { internal class Unused { } }
