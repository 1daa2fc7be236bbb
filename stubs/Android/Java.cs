// Stand-in of the Java.* part of Mono.Android: only the types and members the app calls.
using System;

namespace Java.Lang
{
	/// <summary>Base of every Android object; also wraps a plain .NET value handed to Android.</summary>
	public class Object : IDisposable
	{
		readonly object value;

		public Object() { }
		internal Object(object value) { this.value = value; }

		public virtual void Dispose() { }

		public override string ToString() { return value != null ? value.ToString() : base.ToString(); }

		public static implicit operator Object(string value) { return value == null ? null : new String(value); }
		public static implicit operator Object(int value) { return new Integer(value); }
	}

	public interface ICharSequence
	{
		string ToString();
	}

	public sealed class String : Object, ICharSequence
	{
		readonly string text;
		public String(string text) { this.text = text; }
		public override string ToString() { return text; }
	}

	public sealed class Integer : Object
	{
		readonly int value;
		public Integer(int value) { this.value = value; }
		public int IntValue() { return value; }
		public override string ToString() { return value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
		public static explicit operator int(Integer value) { return value.value; }
	}
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		public File(string path) { Path = path; }
		public string Path { get; }
		public string AbsolutePath { get { return System.IO.Path.GetFullPath(Path); } }
		public override string ToString() { return Path; }
	}
}

// Namespaces of Mono.Android that the app imports but takes nothing from.
namespace Java.Util { internal class Unused { } }
namespace Java.Net { internal class Unused { } }
namespace Java.Nio.Channels { internal class Unused { } }
namespace Java.Interop { internal class Unused { } }
namespace Javax.Xml.Parsers { internal class Unused { } }
namespace Org.Xml.Sax { internal class Unused { } }
