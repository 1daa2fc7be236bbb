// Stand-in of Mono.Android's Android.Views: a live view tree, layouts inflated from the app's
// Resources/layout/*.axml, and the window's display. Only what the app calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Widget;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	[Flags]
	public enum GravityFlags { NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Center = 17 }

	public interface IMenu { }
	public interface IMenuItem { }

	public class ContextThemeWrapper : ContextWrapper { }

	public class View : Java.Lang.Object
	{
		sealed class Token : IBinder { }

		EventHandler click;
		static int nextGeneratedId = 1;

		public View(Context context) { Context = context; }

		/// <summary>
		/// Counts up from 1 with no wrap and no thread safety, unlike Android, whose generateViewId
		/// is atomic and wraps back to 1.
		/// </summary>
		public static int GenerateViewId() { return nextGeneratedId++; }

		public Context Context { get; }
		public ViewGroup Parent { get; internal set; }
		public virtual int Id { get; set; }
		public virtual ViewStates Visibility { get; set; }
		public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
		public virtual bool Clickable { get; set; }
		public virtual bool Focusable { get; set; }
		public virtual bool LongClickable { get; set; }
		public virtual bool Enabled { get; set; } = true;
		/// <summary>
		/// Every read makes a new token, even for a view outside any window, unlike Android, where
		/// a detached view gives null and attached views share their window's token.
		/// </summary>
		public virtual IBinder WindowToken { get { return new Token(); } }
		public Color? BackgroundColor { get; private set; }
		public int BackgroundResource { get; private set; }
		public Drawable Background { get; private set; }

		/// <summary>Subscribing makes the view clickable, as setOnClickListener does.</summary>
		public event EventHandler Click
		{
			add { click += value; Clickable = true; }
			remove { click -= value; }
		}

		public virtual bool PerformClick()
		{
			if (click == null)
				return false;
			click(this, EventArgs.Empty);
			return true;
		}

		public virtual void SetBackgroundColor(Color color) { BackgroundColor = color; }
		public virtual void SetBackgroundDrawable(Drawable d) { Background = d; }
		public virtual void SetBackgroundResource(int resid) { BackgroundResource = resid; }
		public virtual void SetPadding(int left, int top, int right, int bottom) { }
		public virtual void ScrollTo(int x, int y) { }
		public virtual bool RequestFocus() { return Focusable; }
		public void Layout(int l, int t, int r, int b) { }

		/// <summary>The child views the screen shows (a list's rendered rows for adapter views).</summary>
		public virtual IEnumerable<View> ShownChildren() { return Enumerable.Empty<View>(); }

		public View FindViewById(int id)
		{
			// Id 0 never matches here, whereas Android skips only View.NO_ID, which is -1.
			if (Id == id && id != 0)
				return this;
			foreach (View child in (this as ViewGroup)?.Children ?? (IEnumerable<View>)new View[0])
			{
				View found = child.FindViewById(id);
				if (found != null)
					return found;
			}
			return null;
		}

		public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }
	}

	public abstract class ViewGroup : View
	{
		readonly List<View> children = new List<View>();

		protected ViewGroup(Context context) : base(context) { }

		public IReadOnlyList<View> Children { get { return children; } }
		public override IEnumerable<View> ShownChildren() { return children; }

		public virtual void AddView(View child) { AddView(child, child.LayoutParameters ?? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent)); }

		public virtual void AddView(View child, LayoutParams @params)
		{
			// Throws InvalidOperationException with Android's message, where Android throws
			// IllegalStateException.
			if (child.Parent != null)
				throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
			child.LayoutParameters = @params;
			child.Parent = this;
			children.Add(child);
		}

		public virtual void RemoveView(View view)
		{
			if (children.Remove(view))
				view.Parent = null;
		}

		public virtual void RemoveAllViews()
		{
			foreach (View child in children)
				child.Parent = null;
			children.Clear();
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int FillParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height) { Width = width; Height = height; }

			public virtual int Width { get; set; }
			public virtual int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height) { }
			public virtual void SetMargins(int left, int top, int right, int bottom) { }
		}
	}

	public class Display : Java.Lang.Object
	{
		public virtual void GetSize(Point outSize)
		{
			outSize.X = DeviceHost.ScreenWidth;
			outSize.Y = DeviceHost.ScreenHeight;
		}
	}

	public interface IWindowManager
	{
		Display DefaultDisplay { get; }
	}

	internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
	{
		public Display DefaultDisplay { get { return new Display(); } }
	}

	/// <summary>Builds views from the app's layouts (Resources/layout/NAME.axml, NAME being the
	/// constant's name in Resource.Layout) and from Android's own simple layouts.</summary>
	public class LayoutInflater : Java.Lang.Object
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		readonly Context context;

		internal LayoutInflater(Context context) { this.context = context; }

		public virtual View Inflate(int resource, ViewGroup root)
		{
			View view;
			if (resource == Android.Resource.Layout.SimpleSpinnerItem || resource == Android.Resource.Layout.SimpleListItem1
				|| resource == Android.Resource.Layout.SimpleSpinnerDropDownItem)
				view = new TextView(context) { Id = Android.Resource.Id.Text1, LayoutParameters = new ViewGroup.LayoutParams(-1, -2) };
			else
			{
				string file = DeviceHost.LayoutFile(resource);
				if (!File.Exists(file))
					throw new InvalidOperationException("Layout file missing: " + file);
				view = Build(XDocument.Load(file).Root);
			}
			if (root == null)
				return view;
			root.AddView(view);
			return root;
		}

		View Build(XElement element)
		{
			if (element.Name.LocalName == "include")
			{
				string layout = (string)element.Attribute("layout");
				return Inflate(DeviceHost.GetIdentifier(layout.Substring(layout.IndexOf('/') + 1), "layout"), null);
			}
			Type type = ViewType(element.Name.LocalName);
			var view = (View)Activator.CreateInstance(type, context);
			// Every view gets base ViewGroup.LayoutParams, not the parent's kind as Android gives.
			// Sizes other than the match, fill and wrap keywords, such as dp values, become 0,
			// where Android parses them. A missing size also becomes 0, where Android throws.
			view.LayoutParameters = new ViewGroup.LayoutParams(Size(element, "layout_width"), Size(element, "layout_height"));
			foreach (XAttribute attribute in element.Attributes().Where(a => a.Name.Namespace == android))
				Apply(view, attribute.Name.LocalName, attribute.Value);
			foreach (XElement child in element.Elements())
				((ViewGroup)view).AddView(Build(child));
			return view;
		}

		static int Size(XElement element, string name)
		{
			string value = (string)element.Attribute(android + name);
			return value == "match_parent" || value == "fill_parent" ? -1 : value == "wrap_content" ? -2 : 0;
		}

		static Type ViewType(string name)
		{
			if (!name.Contains('.'))
				name = (name == "View" || name == "ViewGroup" ? "Android.Views." : "Android.Widget.") + name;
			// Views of the app's libraries too, whether or not the app has loaded them yet.
			Type type = AppDomain.CurrentDomain.GetAssemblies()
				.Concat(DeviceHost.App.GetReferencedAssemblies().Select(System.Reflection.Assembly.Load))
				.Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
			return type ?? throw new InvalidOperationException("Binary XML: error inflating class " + name);
		}

		static void Apply(View view, string name, string value)
		{
			// Attributes not listed below are ignored in this stub, whereas Android applies all of
			// them.
			switch (name)
			{
				case "id":
					view.Id = value == "@android:id/text1" ? Android.Resource.Id.Text1 : Reference(value, "id");
					break;
				case "text":
					((TextView)view).Text = Text(value);
					break;
				case "hint":
					((TextView)view).Hint = Text(value);
					break;
				case "visibility":
					view.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), value, true);
					break;
				case "enabled":
					view.Enabled = bool.Parse(value);
					break;
				case "clickable":
					view.Clickable = bool.Parse(value);
					break;
				case "checked":
					((CompoundButton)view).Checked = bool.Parse(value);
					break;
				case "src":
					((ImageView)view).SetImageResource(Reference(value, "drawable"));
					break;
				case "progress":
					((ProgressBar)view).Progress = int.Parse(value, CultureInfo.InvariantCulture);
					break;
				case "entries":
					var adapter = new ArrayAdapter<string>(view.Context, Android.Resource.Layout.SimpleSpinnerItem);
					adapter.AddAll(Values("string-array", value).Elements("item").Select(i => i.Value).ToList());
					((AbsSpinner)view).Adapter = adapter;
					break;
			}
		}

		/// <summary>The value of an @kind/name reference in the app's Resource class; a missing one fails.</summary>
		static int Reference(string value, string kind)
		{
			string name = value.Substring(value.IndexOf('/') + 1);
			int id = DeviceHost.GetIdentifier(name, kind);
			if (id == 0)
				throw new InvalidOperationException("No Resource." + kind + "." + name + " for " + value);
			return id;
		}

		static string Text(string value)
		{
			return value.StartsWith("@string/") ? Values("string", value).Value : value;
		}

		/// <summary>An entry of Resources/values/*.xml named by an @string/ or @array/ reference.</summary>
		static XElement Values(string element, string reference)
		{
			string name = reference.Substring(reference.IndexOf('/') + 1);
			string folder = System.IO.Path.Combine(DeviceHost.AppDirectory, "Resources", "values");
			return Directory.GetFiles(folder, "*.xml").SelectMany(f => XDocument.Load(f).Root.Elements(element))
				.FirstOrDefault(e => (string)e.Attribute("name") == name)
				?? throw new InvalidOperationException("No resource " + reference);
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum HideSoftInputFlags { None = 0 }

	public sealed class InputMethodManager : Java.Lang.Object
	{
		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { return true; }
	}
}
