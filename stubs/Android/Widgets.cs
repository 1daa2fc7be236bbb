// Stand-in of Mono.Android's Android.Widget: the widgets the app uses, holding their state so a
// user (the stand-in device) can read and work them. Only what the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
	public enum Orientation { Horizontal = 0, Vertical = 1 }
	public enum LayoutRules { Below = 3, AlignParentRight = 11, CenterHorizontal = 14, CenterInParent = 13 }
	public enum ChoiceMode { None = 0, Single = 1 }
	public enum ToastLength { Short = 0, Long = 1 }

	public class TextView : View
	{
		ICharSequence formatted;

		public TextView(Context context) : base(context) { }

		public string Text
		{
			get { return formatted?.ToString() ?? ""; }
			set { formatted = new Java.Lang.String(value ?? ""); }
		}
		public ICharSequence TextFormatted
		{
			get { return formatted; }
			set { formatted = value; }
		}
		public string Hint { get; set; }
		public virtual float TextSize { get; set; } = 14;
		public virtual InputTypes InputType { get; set; }
		public virtual IMovementMethod MovementMethod { get; set; }
		public virtual TextUtils.TruncateAt Ellipsize { get; set; }
		public Typeface Typeface { get; private set; }

		public virtual void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf; }
		public virtual void SetTextColor(Color color) { }
		public virtual void SetTextIsSelectable(bool selectable) { }
		/// <summary>
		/// The unit is ignored and the raw size kept, so TextSize reads back the given number,
		/// unlike Android, where it reads back pixels.
		/// </summary>
		public virtual void SetTextSize(ComplexUnitType unit, float size) { TextSize = size; }
		public virtual void SetHintTextColor(Color color) { }
		public virtual void SetWidth(int pixels) { }
		public virtual void SetMaxLines(int maxlines) { }
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { Clickable = true; }
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { Focusable = true; }
	}

	public abstract class CompoundButton : Button
	{
		protected CompoundButton(Context context) : base(context) { }

		public virtual bool Checked { get; set; }

		/// <summary>A tap toggles the state before the click handlers run, as on Android.</summary>
		public override bool PerformClick()
		{
			Toggle();
			return base.PerformClick();
		}

		protected virtual void Toggle() { Checked = !Checked; }
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context) { }
	}

	public class RadioButton : CompoundButton
	{
		public RadioButton(Context context) : base(context) { }

		/// <summary>A tap checks the button, and its group unchecks the others.</summary>
		protected override void Toggle()
		{
			if (Parent is RadioGroup group)
				group.Check(Id);
			else
				Checked = true;
		}
	}

	public class RadioGroup : LinearLayout
	{
		public RadioGroup(Context context) : base(context) { }

		public int CheckedRadioButtonId { get; private set; } = -1;

		/// <summary>
		/// Sets the children directly and fires no change events. A RadioButton checked by code
		/// outside Check leaves CheckedRadioButtonId unchanged, unlike Android, where the group
		/// tracks it.
		/// </summary>
		public void Check(int id)
		{
			foreach (View child in Children)
				if (child is RadioButton radio)
					radio.Checked = radio.Id == id;
			CheckedRadioButtonId = id;
		}
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }

		public Bitmap ImageBitmap { get; private set; }
		public int ImageResource { get; private set; }

		public virtual void SetImageBitmap(Bitmap bm) { ImageBitmap = bm; ImageResource = 0; }
		public virtual void SetImageResource(int resId) { ImageResource = resId; ImageBitmap = null; }
		public virtual void SetScaleType(ScaleType scaleType) { }
		public virtual void SetAdjustViewBounds(bool adjustViewBounds) { }

		public sealed class ScaleType : Java.Lang.Object
		{
			public static ScaleType FitXy { get; } = new ScaleType();
			public static ScaleType Center { get; } = new ScaleType();
			public static ScaleType CenterCrop { get; } = new ScaleType();
			public static ScaleType FitCenter { get; } = new ScaleType();
		}
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context) { }
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context context) : base(context) { }
		public virtual int Progress { get; set; }
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }

		public virtual Orientation Orientation { get; set; }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public GravityFlags Gravity { get; set; }
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context) { }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public virtual void AddRule(LayoutRules verb) { }
			public virtual void AddRule(LayoutRules verb, int subject) { }
		}
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context) { }
	}

	public class HorizontalScrollView : FrameLayout
	{
		public HorizontalScrollView(Context context) : base(context) { }
	}

	public class DatePicker : FrameLayout
	{
		public DatePicker(Context context) : base(context) { DateTime = System.DateTime.Now.Date; }

		public DateTime DateTime { get; private set; }
		public virtual int Year { get { return DateTime.Year; } }
		/// <summary>0-based, as on Android.</summary>
		public virtual int Month { get { return DateTime.Month - 1; } }
		public virtual int DayOfMonth { get { return DateTime.Day; } }
		public virtual bool CalendarViewShown { get; set; }

		public void UpdateDate(int year, int month, int dayOfMonth) { DateTime = new DateTime(year, month + 1, dayOfMonth); }
	}

	public class TimePicker : FrameLayout
	{
		public TimePicker(Context context) : base(context)
		{
			CurrentHour = new Integer(System.DateTime.Now.Hour);
			CurrentMinute = new Integer(System.DateTime.Now.Minute);
		}

		public virtual Integer CurrentHour { get; set; }
		public virtual Integer CurrentMinute { get; set; }
	}

	public class Toast : Java.Lang.Object
	{
		readonly string text;

		Toast(string text) { this.text = text; }

		/// <summary>
		/// Context and duration are ignored. Show appends the text to DeviceHost.Toasts instead of
		/// drawing it.
		/// </summary>
		public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(text); }

		public virtual void Show() { DeviceHost.Toasts.Add(text); }
	}

	// Adapters and the views that show them

	public interface IAdapter
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
	}

	public interface IListAdapter : IAdapter { }
	public interface ISpinnerAdapter : IAdapter { }

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		/// <summary>
		/// Does nothing in this stub. Rows are fetched again from the adapter whenever they are
		/// listed.
		/// </summary>
		public virtual void NotifyDataSetChanged() { }
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }

		public override Java.Lang.Object GetItem(int position)
		{
			T item = this[position];
			return item as Java.Lang.Object ?? new Java.Lang.Object(item);
		}
	}

	public class ArrayAdapter<T> : BaseAdapter
	{
		readonly Context context;
		readonly int resource;
		readonly List<T> items = new List<T>();

		public ArrayAdapter(Context context, int textViewResourceId) { this.context = context; resource = textViewResourceId; }
		public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : this(context, textViewResourceId) { items.AddRange(objects); }

		public void AddAll(ICollection<T> collection) { items.AddRange(collection); }

		public override int Count { get { return items.Count; } }
		public override Java.Lang.Object GetItem(int position) { return new Java.Lang.Object(items[position]); }
		public override long GetItemId(int position) { return position; }

		/// <summary>The row layout with the item's text in its TextView (the root, or the one with id text1).</summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View row = convertView ?? new LayoutInflater(context).Inflate(resource, null);
			TextView text = row as TextView ?? row.FindViewById<TextView>(Android.Resource.Id.Text1);
			text.Text = items[position]?.ToString();
			return row;
		}
	}

	public abstract class AdapterView : ViewGroup
	{
		protected AdapterView(Context context) : base(context) { }

		internal abstract IAdapter RawAdapter { get; }

		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;

		public virtual Java.Lang.Object SelectedItem
		{
			get { return SelectedItemPosition >= 0 && SelectedItemPosition < (RawAdapter?.Count ?? 0) ? RawAdapter.GetItem(SelectedItemPosition) : null; }
		}
		public int SelectedItemPosition { get; protected set; } = -1;

		/// <summary>The rows the adapter gives now, one GetView per position.</summary>
		public IEnumerable<View> Rows()
		{
			IAdapter adapter = RawAdapter;
			for (int i = 0; adapter != null && i < adapter.Count; i++)
				yield return adapter.GetView(i, null, this);
		}

		public override IEnumerable<View> ShownChildren() { return base.ShownChildren().Concat(Rows()); }

		/// <summary>A user's tap on row N.</summary>
		public bool PerformItemClick(int position)
		{
			// Returns true even when no ItemClick handler is set, and false on a disabled view.
			// Android's performItemClick instead returns whether a listener ran and does not check
			// enabled.
			if (!Enabled || RawAdapter == null || position < 0 || position >= RawAdapter.Count)
				return false;
			View row = RawAdapter.GetView(position, null, this);
			ItemClick?.Invoke(this, new ItemClickEventArgs(this, row, position, RawAdapter.GetItemId(position)));
			return true;
		}

		protected void Select(int position)
		{
			SelectedItemPosition = position;
			// Reports a null view and the position as the id, where Android passes the selected
			// row view and the adapter's item id.
			ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, position));
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class ItemSelectedEventArgs : EventArgs
		{
			public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
	}

	public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
	{
		protected AdapterView(Context context) : base(context) { }

		public abstract T Adapter { get; set; }
		internal override IAdapter RawAdapter { get { return Adapter; } }
	}

	public abstract class AbsListView : AdapterView<IListAdapter>
	{
		IListAdapter adapter;

		protected AbsListView(Context context) : base(context) { }

		public override IListAdapter Adapter { get { return adapter; } set { adapter = value; } }
		public virtual ChoiceMode ChoiceMode { get; set; }

		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
		}
	}

	public class ListView : AbsListView
	{
		public ListView(Context context) : base(context) { }
	}

	public class GridView : AbsListView
	{
		public GridView(Context context) : base(context) { }
		public int NumColumns { get; private set; }
		public virtual void SetNumColumns(int numColumns) { NumColumns = numColumns; }
	}

	public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
	{
		ISpinnerAdapter adapter;

		protected AbsSpinner(Context context) : base(context) { }

		/// <summary>An adapter with items selects item 0 once the spinner is laid out, and that
		/// selection is reported, as on Android; a gone spinner is not laid out until it is shown.</summary>
		public override ISpinnerAdapter Adapter
		{
			get { return adapter; }
			set
			{
				adapter = value;
				// SelectedItemPosition stays -1 until the posted step selects item 0. Android's
				// setAdapter sets position 0 at once, and only the callback waits for layout.
				SelectedItemPosition = -1;
				LayOut();
			}
		}

		public override ViewStates Visibility
		{
			get { return base.Visibility; }
			set { base.Visibility = value; LayOut(); }
		}

		void LayOut()
		{
			ISpinnerAdapter shown = adapter;
			if (shown != null && shown.Count > 0)
				DeviceHost.Post(() => { if (adapter == shown && SelectedItemPosition == -1 && Visibility != ViewStates.Gone) Select(0); });
		}

		/// <summary>A user's choice of item N: reported when it changes the selection.</summary>
		public void SetSelection(int position)
		{
			if (position != SelectedItemPosition)
				Select(position);
		}

		public override IEnumerable<View> ShownChildren() { return Children; }
	}

	public class Spinner : AbsSpinner
	{
		public Spinner(Context context) : base(context) { }
	}
}
